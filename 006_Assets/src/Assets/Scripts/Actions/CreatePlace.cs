/*
 * Creates a place from a named prefab. The constructor rejects a taken name or an unknown prefab.
 * OnStart instantiates the prefab, moves it along x by a growing offset, and prefixes the names of
 * the entities inside it with the place name.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class CreatePlace : Action
    {
        private string name;
        private string prefab;

        private GameObject prefabObj;

        private const int UNITS = 300;

        public override string Name
        {
            get { return "CreatePlace"; }
        }

        public override int ArgumentCount
        {
            get { return 2; }
        }

        public CreatePlace(params string[] args) : base(args)
        {
            name = args[0];
            prefab = args[1];

            var place = Place.Find(args[0]);

            if(place)
                throw new ActionArgumentException(this, ErrorMessages.entityAlreadyExists, null);

            prefabObj = null;
            if(!(prefabObj = PrefabManager.Get(prefab)))
            {
                throw new ActionArgumentException(this, ErrorMessages.placeTypeNotExisting, args[1]);
            }
        }

        protected override void OnStart()
        {
            Create(prefabObj);
            Succeed();
        }

        private void Create(GameObject prefab)
        {
            var newPlace = GameObject.Instantiate(prefab);

            // ActionManager.locations is incremented before use. If it is 0, the first place moves
            // 300 units along its local x axis and the next one 600.
            newPlace.name = name;

            //Position in a new place
            newPlace.transform.Translate(new Vector3(UNITS * (++ActionManager.locations), 0, 0));

            // Every descendant gets the top-level place name as its prefix, however deeply it is
            // nested.
            GenerateNames(newPlace, newPlace.name);
        }

        //Recursive method to generate the names of all entities in a prefab.
        //A name usually consists of its place and its name.
        private void GenerateNames(GameObject newGameObject, string place)
        {
            // Each child is tested as an entity, then as a position, then as a seat position, and
            // only the first match is renamed. Recursion still enters every child, so deeper
            // entities also get the prefix.
            for (int i = 0; i < newGameObject.transform.childCount; i++)
            {
                Transform child = newGameObject.transform.GetChild(i);

                if (child.Entity())
                {
                    UpdateName(child.Entity(), place);
                }
                else if (child.Position())
                {
                    child.Position().UpdateName(place);
                }
                else if(child.GetComponent<SeatPosition>())
                {
                    child.GetComponent<SeatPosition>().UpdateName();
                }

                GenerateNames(child.gameObject, place);
            }
        }

        internal void UpdateName(Entity entity, string place)
        {
            // For example, place "Kitchen" and entity "Table" give "Kitchen.Table".
            entity.name = string.Format("{0}.{1}", place, entity.name);
        }
    }
}
