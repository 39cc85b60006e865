/*
 * A row that holds the login tile. Its cache always returns the single ID d/login. It starts with
 * the same disclaimer-based visibility as CompLogin, which later sets this row's Visible when the
 * disclaimer changes. Its element only sets the title "Login".
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Service.CoBA.BPI;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.Components.Home
{
	public class CompLoginLayer : Component
	{
		public static readonly string CLASS_ID = "d/launcher.login.layer";

		public CompLoginLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
		{
			FSLogger.Debug();
			// The cache is built without a component, since its list depends on no component
			// state.
			m_control = new ComponentControl(this, new CompLoginLayerCache());

			Elements = new Element[]
			{
				new CompLoginLayerElement(this)
			};
			CurrentElement = Elements[0];
			Visible = !Singleton<Disclaimer>.GetInstance().IsDisclaimerAgreeDefault();
		}

		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompLoginLayer(parent, instanceId);
		}
	}

	public class CompLoginLayerCache : ComponentCache
	{
		/// <summary>
		/// Every reload yields exactly one child ID, CompLogin.CLASS_ID.
		/// </summary>
		public override bool GetItems(out string[] items)
		{
			List<string> itemList = new List<string>();
			itemList.Add(CompLogin.CLASS_ID);
            items = itemList.ToArray();
			return true;
		}
	}

	public class CompLoginLayerElement : Element
	{
		public CompLoginLayerElement(Entity parent, string json = null):base(parent, json)
		{}

		public override void Update()
		{
			JObject json = new JObject()
			{
				{ "title", "Login" },
			};
			UIJson = json.ToString();
		}
	}
}
