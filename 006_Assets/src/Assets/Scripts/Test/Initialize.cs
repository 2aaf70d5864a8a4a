/*
 * Builds a test menu of category buttons from every ElementList component beneath this object,
 * each holding the items for the current gender. Clicking a category button clears the element
 * list and spawns one button per item. Clicking an element button hands a name to that category's
 * Select. Change toggles the gender, swaps which character model is active and rebuilds the
 * categories.
 */
using System;
using Renlavex.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static UnityEngine.Object;

namespace Renlavex.Test
{
    public class Initialize : MonoBehaviour
    {
        private bool male = true;
        [SerializeField] private GameObject categoryPrefab;
        [SerializeField] private GameObject elementPrefab;
        [SerializeField] private GameObject categoryList;
        [SerializeField] private GameObject elementList;
        [SerializeField] private GameObject maleCharacter;
        [SerializeField] private GameObject femaleCharacter;

        public string character => male ? "character1" : "character2";
        

        public void Change()
        {
            male = !male;
            femaleCharacter.SetActive(!male);
            maleCharacter.SetActive(male);
            Create();
        }

        private void Start()
        {
            Create();
        }

        private void Create()
        {
            var children = categoryList.transform.Children().ToList();
            // The index starts at 1, so the first child of the category list survives each
            // rebuild; the rest are earlier category buttons.
            for (var i = 1; i < children.Count(); i++)
            {
                Destroy(children[i].gameObject);
            }

            foreach (var category in GetComponentsInChildren<ElementList>())
            {
                // The item lists are taken now for the current gender, so after a gender switch
                // the categories must be rebuilt to offer the other gender's lists.
                CreateCategory(category.title, category.GetItems(male), category.Select);
            }
        }
        
        public void CreateCategory(string name, List<string> items, Action<string> Select)
        {
            var categoryObject = Instantiate(categoryPrefab, categoryList.transform);
            categoryObject.name = name;
            var categoryButton = categoryObject.GetComponentInChildren<Button>();
            categoryButton.GetComponentInChildren<Text>().text = name;
            categoryButton.onClick.AddListener(() => CreateElements(items, Select));
        }

        private void CreateElements(List<string> items, Action<string> Select)
        {
            var children = elementList.transform.Children().ToList();
            // Unlike the category rebuild, every existing element button is removed before the
            // list is refilled.
            for (var i = 0; i < children.Count; i++)
            {
                Destroy(children[i].gameObject);
            }

            foreach (var item in items)
            {
                var elementObject = Instantiate(elementPrefab, elementList.transform);
                elementObject.name = item;
                var elementButton = elementObject.GetComponentInChildren<Button>();
                elementButton.GetComponentInChildren<Text>().text = item;
                elementButton.onClick.AddListener(() => Select(elementButton.name));
            }
        }
    }
}
