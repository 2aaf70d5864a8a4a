/*
 * Checks at construction that the item name is free and that the named prefab exists, and keeps
 * the prefab. On start it instantiates the prefab, passes the copy to Banish and gives it the
 * name.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class CreateItem : Action
    {
        private string name;
        private string prefab;
        private GameObject prefabObj;

        public override string Name
        {
            get { return "CreateItem"; }
        }

        public override int ArgumentCount
        {
            get { return 2; }
        }

        public CreateItem(params string[] args) : base(args)
        {
            name = args[0];
            prefab = args[1];

            var item = Place.Find(args[0]);

            if (item)
                throw new ActionArgumentException(this, ErrorMessages.entityAlreadyExists, null);

            prefabObj = null;
            // The result of PrefabManager.Get is stored and tested in one step. A missing prefab
            // throws with the requested type name as detail.
            if (!(prefabObj = PrefabManager.Get(prefab)))
            {
                throw new ActionArgumentException(this, ErrorMessages.itemTypeNotExisting, args[1]);
            }
        }

        protected override void OnStart()
        {
            // Create uses the prefab found in the constructor, so no lookup happens when the
            // action runs.
            Create(prefabObj);
            Succeed();
        }

        private void Create(GameObject prefabObj)
        {
            var obj = GameObject.Instantiate(prefabObj);
            obj.Banish();
            obj.name = name;
        }
    }
}
