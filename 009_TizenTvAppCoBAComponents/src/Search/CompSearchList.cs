/*
 * Chooses the single child of the search area: the search layer once the default disclaimer is
 * agreed, otherwise a setup layer instance named "TnCAgree". It returns true in both cases.
 */
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using static ResourceSearch.ResourceSearch;

namespace Tizen.Tv.App.CoBA.Components.Search
{
    public sealed class CompSearchList : ComponentCache
    {
        public static readonly string SETUP_LAYER_CLASS_ID = "s/setup.layer";

        public override bool GetItems(out string[] items)
        {
            if (Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault())
            {
                // The plain class id is used here with no instance id, unlike the setup branch.
                items = new string[] { CompSearchLayer.CLASS_ID };
            }
            else
            {
                items = new string[] { Component.ComponentID(SETUP_LAYER_CLASS_ID, "TnCAgree") };
            }

            return true;
        }
    };
}
