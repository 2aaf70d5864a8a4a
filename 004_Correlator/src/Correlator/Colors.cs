/*
 * Hands out display brushes by cycling through a fixed palette of eighteen colors that all callers
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Correlator {
    public static class Colors {

        private static Queue<SolidColorBrush> queue;
        public static SolidColorBrush Get() {
            if(queue == null) {
                queue = colors;
            }
            // Dequeuing and then re-enqueuing rotates the palette; the nineteenth call returns
            // Green again.
            SolidColorBrush brush = queue.Dequeue();
            queue.Enqueue(brush);
            return brush;
        }

        /// <summary>
        /// Builds a fresh queue on each access; Get keeps only the first one it receives.
        /// </summary>
        private static Queue<SolidColorBrush> colors {
            get {
                return new Queue<SolidColorBrush>(new List<SolidColorBrush>() {
                    Brushes.Green, Brushes.Purple, Brushes.Pink, Brushes.Yellow, Brushes.SkyBlue, Brushes.Magenta, Brushes.Cyan, Brushes.Crimson, Brushes.Aqua, Brushes.SlateGray, Brushes.Violet, Brushes.Orange, Brushes.Brown, Brushes.LightPink, Brushes.LightYellow, Brushes.LightBlue, Brushes.LightSteelBlue, Brushes.LightSeaGreen
                });
            }
        }

        internal static bool Contains(SolidColorBrush background) {
            // Checks against a new palette, so the result does not depend on how far Get has
            // rotated.
            return colors.Contains(background);
        }
    }
}
