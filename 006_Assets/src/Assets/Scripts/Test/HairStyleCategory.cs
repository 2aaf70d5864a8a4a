/*
 * Hair-style category for the test menu: it exposes the names of its male and female style objects
 * as selectable items and runs a SetHairStyle action for the chosen name.
 */
using Renlavex.Actions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Test
{
    public class HairStyleCategory : ElementList
    {
        public List<GameObject> maleStyles;
        public List<GameObject> femaleStyles;

        public void Start()
        {
            name = "Hair Styles";    
        }

        public override List<string> maleItems => maleStyles.Select(z => z.name).ToList();
        public override List<string> femaleItems => femaleStyles.Select(z => z.name).ToList();

        public override void Select(string item)
        {
            new SetHairStyle(character, item).Start();
        }
    }
}
