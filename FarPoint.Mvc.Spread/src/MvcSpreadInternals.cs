/*
 * Keeps per-request spread state inside an MVC ViewDataDictionary. SpreadViewData() finds or
 * creates one SpreadViewData under a fixed key, so every caller using the same ViewData shares it.
 * The model binder records declared spread IDs and their group names there, and spreads are saved
 * and looked up by ID. Further lists hold script includes, hidden fields and startup scripts, and
 * every collection is created on first access.
 */
using System;
using System.Collections.Generic;

using FarPoint.Web.Spread;
using System.Web.Mvc;
using System.Web.UI;

namespace FarPoint.Mvc.Spread
{
    internal class SpreadViewData
    {
        private Dictionary<string, FpSpread> fpSpreads;
        /// <summary>
        /// Maps spread ID to the group name given at declaration; a null group is stored as a
        /// value, so the presence of the key, not its value, marks a spread as declared.
        /// </summary>
        private Dictionary<string, string> _declaredDic;

        // WebForms_Mvc integration codes
        private Dictionary<string, string> registeredScriptIncludes;
        private List<HiddenFieldItem> registeredHiddenFields;
        private List<ScriptBlockItem> startupScripts;

        /// <summary>
        /// Notifies the GroupName declaration.
        /// </summary>
        /// <param name="spreadID">The spread ID.</param>
        /// <param name="group">The group.</param>
        public void NotifyDeclaration(string spreadID, string group)
        {
            if (_declaredDic == null)
            {
                _declaredDic = new Dictionary<string, string>();
            }
            // A later declaration of the same ID replaces the earlier group.
            _declaredDic[spreadID] = group;
        }

        /// <summary>
        /// Determines whether the spread is declared.
        /// </summary>
        /// <param name="spreadID">The spread ID.</param>
        /// <returns>
        ///   <c>true</c> if the spread is declared; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDeclared(string spreadID)
        {
            string group;
            // Checked by key rather than by the returned group, because a spread declared with no
            // group still counts as declared.
            if (_declaredDic != null && _declaredDic.TryGetValue(spreadID, out group))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the name of the event group declared for the specified internal spread.
        /// </summary>
        /// <param name="spreadID">The spread ID.</param>
        /// <returns></returns>
        public string GetEventGroupName(string spreadID)
        {
            string group;
            // Returns null both for an undeclared ID and for one declared without a group;
            // IsDeclared tells the two apart.
            if (_declaredDic != null && _declaredDic.TryGetValue(spreadID, out group))
            {
                return group;
            }
            return null;
        }

        public Dictionary<string, FpSpread> FpSpreads
        {
            get
            {
                if (fpSpreads == null)
                {
                    fpSpreads = new Dictionary<string, FpSpread>();
                }
                return fpSpreads;
            }
        }

        public FpSpread GetSpread(string id)
        {
            FpSpread spread;
            // TryGetValue throws ArgumentNullException for a null id, as Dictionary does for null
            // keys.
            if (!FpSpreads.TryGetValue(id, out spread))
            {
                return null;
            }
            return spread;
        }

        public void SaveSpread(FpSpread spread)
        {
            // Marks the spread as hosted in an MVC page before storing it; saving a spread whose
            // ID is already present replaces the earlier one.
            spread.InMvcPage = true;
            FpSpreads[spread.ID] = spread;
        }

        // WebForms_Mvc integration codes
        public Dictionary<string, string> RegisteredScriptIncludes
        {
            get
            {
                if (registeredScriptIncludes == null)
                {
                    registeredScriptIncludes = new Dictionary<string, string>();
                }
                return registeredScriptIncludes;
            }
        }

        public List<HiddenFieldItem> RegisteredHiddenFields
        {
            get
            {
                if (registeredHiddenFields == null)
                {
                    registeredHiddenFields = new List<HiddenFieldItem>();
                }
                return registeredHiddenFields;
            }
        }


        // WebForms_Mvc integration codes
        public List<ScriptBlockItem> StartupScripts
        {
            get
            {
                if (startupScripts == null)
                {
                    startupScripts = new List<ScriptBlockItem>();
                }
                return startupScripts;
            }
        }


        // WebForms_Mvc integration codes
        public bool IsRenderedCssDefault { get; set; }
        public bool IsRenderRootPath { get; set; }

    }

    internal static class SpreadViewDataExtension
    {
        private static readonly string SPREAD_VIEWDATA_KEY = "__SpreadViewData";
        public static SpreadViewData SpreadViewData(this ViewDataDictionary viewData)
        {
            // The entry is created on first use and stored back, so later calls with the same
            // ViewData return the same object; a value of another type under this key makes the
            // cast throw InvalidCastException.
            SpreadViewData spreadViewData = (SpreadViewData)viewData[SPREAD_VIEWDATA_KEY];
            if (spreadViewData == null)
            {
                spreadViewData = new SpreadViewData();
                viewData[SPREAD_VIEWDATA_KEY] = spreadViewData;
            }
            return spreadViewData;
        }
    }

    // WebForms_Mvc integration codes
    internal class HiddenFieldItem
    {
        public HiddenFieldItem(string id, string value)
        {
            ID = id;
            Value = value;
        }

        public string ID { get; set; }

        public string Value { get; set; }

        public bool Registered { get; set; }
    }


    // WebForms_Mvc integration codes
    internal class ScriptBlockItem
    {
        public ScriptBlockItem(Type type, string key, string script, bool addScriptTags)
        {
            Type = type;
            Key = key;
            Script = script;
            AddScriptTags = addScriptTags;
        }

        public Type Type { get; set; }

        public string Key { get; set; }

        public string Script { get; set; }

        public bool AddScriptTags { get; set; }

        public bool Registered { get; set; }
    }

    /// <summary>
    /// Pairs a state object fixed at construction with a controller that can be set afterwards.
    /// </summary>
    internal class ObjectState
    {
        private object currentState;

        public object CurrentState { get { return currentState; } }

        public ObjectState(object currentState)
        {
            this.currentState = currentState;
        }

        public IController Controller { get; set; }
    }
}
