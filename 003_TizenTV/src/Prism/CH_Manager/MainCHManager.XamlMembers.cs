/*
 * Keeps typed references to the UI elements that the MainCHManager markup declares, and handles
 * their setup and teardown. __InitComponentRuntime first loads the eXaml data into eXamlData. It
 * then fills each field by looking up the element whose name equals the field's name, so the
 * fields read null until that method has run. The constructor in MainCHManager.cs relies on this
 * in SetProperties, which reads the two ListV fields to center their inner layouts. ExitXaml
 * undoes the setup: it runs the event-removal hook, disposes the markup elements, and sets
 * eXamlData and every element field back to null. Dispose calls ExitXaml only on explicit
 * disposal.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.NUI.Xaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager
{
	public partial class MainCHManager
	{
		/// <summary>
		/// Holds the element named mMainCHManager in the markup, typed as RootLayout. Like every
		/// element field here, it is public and filled by name in __InitComponentRuntime. It is set
		/// to null in ExitXaml, so code reading it must run after the lookup and before explicit
		/// disposal.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.RootLayout mMainCHManager;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout11L_FlexV_6EA4B71D;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Header _componentC_Header_01_BF9AC778;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout12L_FlexH_24E5F2C7;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout121L_FlexV_D61126C2;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout Layout_1;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout122L_FlexV_64DB6531;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout1221L_FlexH_DE81CD2B;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_AAA39C3F;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout1222L_FlexH_AB0BBF00;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout Layout_4;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout1223L_FlexH_2D09DD61;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_D5AC46AC;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout13L_FlexH_CF75C659;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout131L_FlexV_57B9654E;
		/// <summary>
		/// The _componentL_Frame and _componentL_FlexH fields are typed Layout, the same as the
		/// _layout fields. Their lookups therefore pass Layout as the type argument, whatever their
		/// names suggest.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_Frame_6B547FF9;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_FlexH_A5087297;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_E3A989EA;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_Frame_290BF2C0;
		/// <summary>
		/// SetProperties in MainCHManager.cs casts this list to Component and fetches its element
		/// named RootLayout. When that element is a Layout, it sets the layout's Align to Center
		/// and Rearrange to On; otherwise it leaves the list untouched.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_E140D21B;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_Frame_D8AB1B95;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_FlexH_7B0B270D;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_BEC2417E;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_Frame_D2DFD8FD;
		/// <summary>
		/// Gets the same RootLayout treatment in SetProperties as the other ListV field. A change
		/// to the alignment code for one list has a matching block for this one that must be kept
		/// in step.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ListV _componentP_ListV_01_EE220D77;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout132L_FlexH_8D756DD5;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout1321L_FlexH_516C75BA;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _listAreaL_FlexV_3F17C83E;
		/// <summary>
		/// The only field of type Component_P_ListV_01_91D8A339. Its lookup in
		/// __InitComponentRuntime passes that same type, so retyping the element in the markup
		/// means changing both this declaration and that type argument.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Component_P_ListV_01_91D8A339 ListV_1;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout1322L_FlexV_67983D29;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout13221L_FlexV_B8B3DB88;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_FlexH_1820E280;
		/// <summary>
		/// The only field of type TextTileSingleLine; its lookup passes that type as the type
		/// argument.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.TextTileSingleLine _componentC_TextTileSingleLine_02_289F1C89;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _componentL_FlexH_0847C51C;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxSingleLine_01_783B55DF;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout13222L_FlexV_DC25052B;
		/// <summary>
		/// First of seven ButtonBasicText fields in this class, six declared together here and one
		/// after the last layout field. Each has its own lookup and null assignment.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_CD4863F8;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_CF5254BA;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_73278741;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_77D40B75;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_510834BD;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_6AA87111;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout _layout13223L_FlexV_5E7D7A24;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.ButtonBasicText _componentC_ButtonBasicText_01_6A1083DC;

		/// <summary>eXaml에서 로드한 데이터.</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private object eXamlData;

		/// <summary>
		/// eXaml 데이터를 로드하고, 이름으로 UI 컴포넌트를 찾아 멤버에 할당하는 메소드.
		/// </summary>
		private void __InitComponentRuntime()
		{
			// Loading runs before any lookup in this method. Each lookup below takes its name
			// string from the matching field name and its type argument from the field's declared
			// type. Renaming or retyping an element therefore means changing the markup, the field
			// declaration and this lookup together. The path passed here comes from GetEXamlPath.
			eXamlData = this.LoadFromEXamlByRelativePath<MainCHManager>(GetEXamlPath());
			mMainCHManager =  this.FindByName<Tizen.TV.FLUX.Component.RootLayout>("mMainCHManager");
			_layout11L_FlexV_6EA4B71D =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout11L_FlexV_6EA4B71D");
			_componentC_Header_01_BF9AC778 =  this.FindByName<Tizen.TV.FLUX.Component.Header>("_componentC_Header_01_BF9AC778");
			_layout12L_FlexH_24E5F2C7 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout12L_FlexH_24E5F2C7");
			_layout121L_FlexV_D61126C2 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout121L_FlexV_D61126C2");
			Layout_1 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("Layout_1");
			_layout122L_FlexV_64DB6531 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout122L_FlexV_64DB6531");
			_layout1221L_FlexH_DE81CD2B =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout1221L_FlexH_DE81CD2B");
			_componentC_TextBoxSingleLine_01_AAA39C3F =  this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_AAA39C3F");
			_layout1222L_FlexH_AB0BBF00 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout1222L_FlexH_AB0BBF00");
			Layout_4 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("Layout_4");
			_layout1223L_FlexH_2D09DD61 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout1223L_FlexH_2D09DD61");
			_componentC_TextBoxMultiLine_01_D5AC46AC =  this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxMultiLine_01_D5AC46AC");
			_layout13L_FlexH_CF75C659 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout13L_FlexH_CF75C659");
			_layout131L_FlexV_57B9654E =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout131L_FlexV_57B9654E");
			_componentL_Frame_6B547FF9 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_6B547FF9");
			_componentL_FlexH_A5087297 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_A5087297");
			_componentC_TextBoxSingleLine_01_E3A989EA =  this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_E3A989EA");
			_componentL_Frame_290BF2C0 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_290BF2C0");
			_componentP_ListV_01_E140D21B =  this.FindByName<Tizen.TV.FLUX.Component.ListV>("_componentP_ListV_01_E140D21B");
			_componentL_Frame_D8AB1B95 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_D8AB1B95");
			_componentL_FlexH_7B0B270D =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_7B0B270D");
			_componentC_TextBoxSingleLine_01_BEC2417E =  this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_BEC2417E");
			_componentL_Frame_D2DFD8FD =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_Frame_D2DFD8FD");
			_componentP_ListV_01_EE220D77 =  this.FindByName<Tizen.TV.FLUX.Component.ListV>("_componentP_ListV_01_EE220D77");
			_layout132L_FlexH_8D756DD5 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout132L_FlexH_8D756DD5");
			_layout1321L_FlexH_516C75BA =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout1321L_FlexH_516C75BA");
			_listAreaL_FlexV_3F17C83E =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_listAreaL_FlexV_3F17C83E");
			// Unlike the lookups around it, this one requests Component_P_ListV_01_91D8A339 rather
			// than a type written with the Tizen.TV.FLUX.Component prefix, matching the field's
			// declaration.
			ListV_1 =  this.FindByName<Component_P_ListV_01_91D8A339>("ListV_1");
			_layout1322L_FlexV_67983D29 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout1322L_FlexV_67983D29");
			_layout13221L_FlexV_B8B3DB88 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout13221L_FlexV_B8B3DB88");
			_componentL_FlexH_1820E280 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_1820E280");
			_componentC_TextTileSingleLine_02_289F1C89 =  this.FindByName<Tizen.TV.FLUX.Component.TextTileSingleLine>("_componentC_TextTileSingleLine_02_289F1C89");
			_componentL_FlexH_0847C51C =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_componentL_FlexH_0847C51C");
			_componentC_TextBoxSingleLine_01_783B55DF =  this.FindByName<Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxSingleLine_01_783B55DF");
			_layout13222L_FlexV_DC25052B =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout13222L_FlexV_DC25052B");
			_componentC_ButtonBasicText_01_CD4863F8 =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_CD4863F8");
			_componentC_ButtonBasicText_01_CF5254BA =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_CF5254BA");
			_componentC_ButtonBasicText_01_73278741 =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_73278741");
			_componentC_ButtonBasicText_01_77D40B75 =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_77D40B75");
			_componentC_ButtonBasicText_01_510834BD =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_510834BD");
			_componentC_ButtonBasicText_01_6AA87111 =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_6AA87111");
			_layout13223L_FlexV_5E7D7A24 =  this.FindByName<Tizen.TV.FLUX.Component.Layout>("_layout13223L_FlexV_5E7D7A24");
			// Last lookup. Adding an element to this class needs three entries following the
			// existing pattern: a field declaration, a lookup in this method, and a null
			// assignment in ExitXaml. Without the lookup the field stays null; without the null
			// assignment ExitXaml leaves it pointing at a disposed element.
			_componentC_ButtonBasicText_01_6A1083DC =  this.FindByName<Tizen.TV.FLUX.Component.ButtonBasicText>("_componentC_ButtonBasicText_01_6A1083DC");

		}
		/// <summary>eXaml 코드에서 이벤트 핸들러 Destroy 코드 실행 정보들</summary>
		private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;

		/// <summary>eXaml 파일 경로를 반환합니다.</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private string GetEXamlPath()
		{
			// Returns null. That null is the value __InitComponentRuntime hands to
			// LoadFromEXamlByRelativePath as its path.
			return null;
		}

		/// <summary>eXaml 코드에서 동적으로 생성한 이벤트 핸들러 Destroy 코드 실행</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void RemoveEventsInXaml()
		{
			// The null-conditional call skips Call whenever ___Info_Of_RemoveEvent___ holds null.
			// In that case RemoveEventsInXaml does nothing and ExitXaml simply carries on with
			// disposal.
			___Info_Of_RemoveEvent___?.Call();
		}

		/// <summary>eXmal로 생성된 UI나 UI의 member들을 모두 제거하는데 사용됩니다.</summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml()
		{
			// Event removal comes first, while the elements are still undisposed and the fields
			// still reference them. Any handler detachment done through the hook therefore sees
			// live objects.
			RemoveEventsInXaml();

			// Disposal happens before the fields are cleared, so the fields still point at the
			// elements at this point. It runs from Dispose in MainCHManager.cs only when the
			// DisposeTypes value is Explicit, and before base.Dispose is called.
			this.DisposeXamlElements();

			// Clearing starts with the loaded eXaml data and then covers every element field, in
			// the same order as the declarations and lookups. After this, SetProperties or any
			// other code reading these fields would get null. This runs only on explicit disposal;
			// other dispose types leave the fields set.
			eXamlData=null;
			// The field holding the root element is cleared just like the others. Code that still
			// holds its own reference to that element is not affected by this assignment.
			mMainCHManager =  null;
			_layout11L_FlexV_6EA4B71D =  null;
			_componentC_Header_01_BF9AC778 =  null;
			_layout12L_FlexH_24E5F2C7 =  null;
			_layout121L_FlexV_D61126C2 =  null;
			Layout_1 =  null;
			_layout122L_FlexV_64DB6531 =  null;
			_layout1221L_FlexH_DE81CD2B =  null;
			_componentC_TextBoxSingleLine_01_AAA39C3F =  null;
			_layout1222L_FlexH_AB0BBF00 =  null;
			Layout_4 =  null;
			_layout1223L_FlexH_2D09DD61 =  null;
			_componentC_TextBoxMultiLine_01_D5AC46AC =  null;
			_layout13L_FlexH_CF75C659 =  null;
			_layout131L_FlexV_57B9654E =  null;
			_componentL_Frame_6B547FF9 =  null;
			_componentL_FlexH_A5087297 =  null;
			_componentC_TextBoxSingleLine_01_E3A989EA =  null;
			_componentL_Frame_290BF2C0 =  null;
			_componentP_ListV_01_E140D21B =  null;
			_componentL_Frame_D8AB1B95 =  null;
			_componentL_FlexH_7B0B270D =  null;
			_componentC_TextBoxSingleLine_01_BEC2417E =  null;
			_componentL_Frame_D2DFD8FD =  null;
			_componentP_ListV_01_EE220D77 =  null;
			_layout132L_FlexH_8D756DD5 =  null;
			_layout1321L_FlexH_516C75BA =  null;
			_listAreaL_FlexV_3F17C83E =  null;
			ListV_1 =  null;
			_layout1322L_FlexV_67983D29 =  null;
			_layout13221L_FlexV_B8B3DB88 =  null;
			_componentL_FlexH_1820E280 =  null;
			_componentC_TextTileSingleLine_02_289F1C89 =  null;
			_componentL_FlexH_0847C51C =  null;
			_componentC_TextBoxSingleLine_01_783B55DF =  null;
			_layout13222L_FlexV_DC25052B =  null;
			_componentC_ButtonBasicText_01_CD4863F8 =  null;
			_componentC_ButtonBasicText_01_CF5254BA =  null;
			_componentC_ButtonBasicText_01_73278741 =  null;
			_componentC_ButtonBasicText_01_77D40B75 =  null;
			_componentC_ButtonBasicText_01_510834BD =  null;
			_componentC_ButtonBasicText_01_6AA87111 =  null;
			_layout13223L_FlexV_5E7D7A24 =  null;
			// Last null assignment. It mirrors the last lookup in __InitComponentRuntime, which
			// keeps the three lists of fields, lookups and clears the same length.
			_componentC_ButtonBasicText_01_6A1083DC =  null;
		}

		/// <summary>
		/// eXaml 코드에서 동적으로 이벤트 핸들러를 붙이는 Type 정보를 담고 있는 클래스
		/// </summary>
		private sealed class ___Type___For___RemoveEvent___
		{
			/// <summary>constructor</summary>
			public ___Type___For___RemoveEvent___()
			{
			}

			/// <summary>eXaml에서 동적으로 생성된 이벤트 핸들러를 제거하기 위한 함수</summary>
			public void Call()
			{
			}
		}
	}
}
