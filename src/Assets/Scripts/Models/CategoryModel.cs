/*
 * Builds the category list once, in the static constructor, from the "dots_1250x750" text
 * resource. Each entry in the top-level JSON array becomes one CategoryModel named by its
 * "category" string. A category is enabled if it is marked usedInLite or the app is the full
 * version. Because the list is built once, the IsEnable flags reflect IsFullVersion as it stood
 * when the class was first used.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;
using Application = Assets.FenvilorLib.Unity3D.Application.ApplicationBase;

namespace Assets.Scripts.Models
{
    public class CategoryModel
    {
        private static readonly List<CategoryModel> _categories;

        static CategoryModel()
        {
            var gameTasksJsonObject = Resources.Load<TextAsset>("dots_1250x750");
            var gameTasksJson = JSONArray.Parse(gameTasksJsonObject.text);
            _categories = new List<CategoryModel>();
            foreach (var category in gameTasksJson)
            {
                var categoryName = category.Obj.GetString("category");
                var usedInLite = GetAvailableInLite(category);
                _categories.Add(new CategoryModel
                                    {
                                        InternalName = categoryName,
                                        IsEnable = usedInLite || Application.Current.IsFullVersion
                                    });
            }
        }

        public string InternalName { get; private set; }
        public bool IsEnable { get; private set; }

        public static List<CategoryModel> Categories
        {
            get { return _categories; }
        }

        /// <summary>
        /// If the "usedInLite" key is missing, the category counts as not available in the lite
        /// version.
        /// </summary>
        private static bool GetAvailableInLite(JSONValue categoryObject)
        {
            var usedInLite = false;
            var usedInLiteJson = categoryObject.Obj.GetValue("usedInLite");

            if (usedInLiteJson != null)
            {
                usedInLite = usedInLiteJson.Boolean;
            }
            return usedInLite;
        }
    }
}
