/*
 * Two test-menu categories. Outfits list the names of the gender's prefabs plus shared extra
 * names, and selecting one applies a SetClothing action. Skin colours offer the strings "0" to
 * "9", and selecting one applies a SetSkinColor action.
 */
using System.Collections.Generic;
using System.Linq;
using Renlavex.Actions;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Test
{
    /// <summary>
    /// Class of clothing category.
    /// </summary>
    public class OutfitCategory : ElementList
    {
        public List<GameObject> malePrefabs;
        public List<GameObject> femalePrefabs;
        public List<string> extra_items;

        /// <summary>
        /// Union drops duplicate names, so an extra item that matches a prefab name appears only
        /// once.
        /// </summary>
        public override List<string> maleItems => malePrefabs.Select(z => z.name).Union(extra_items).ToList();
        public override List<string> femaleItems => femalePrefabs.Select(z => z.name).Union(extra_items).ToList();

        void Start()
        {
            name = "Outfits";
            
        }

        public override void Select(string item)
        {
            new SetClothing(character, item).Start();
        }
    }

    /// <summary>
    /// Class of skin colors.
    /// </summary>
    class SkinColorCategory : ElementList
    {
        public void Start()
        {
            name = "Skin";
        }
        /// <summary>
        /// Range(0, 10) yields ten entries, 0 through 9.
        /// </summary>
        public override List<string> maleItems => Enumerable.Range(0, 10).Select(z => z.ToString()).ToList();

        public override void Select(string item)
        {
            new SetSkinColor(character, item).Start();
        }
    }
}
