using System.CodeDom.Compiler;
using Tizen.NUI.Binding;
using Tizen.NUI.EXaml;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager {
	public partial class MainPortraitCHManager : RootLayout {
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public RootLayout mMainPortraitCHManager;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout11L_FlexV_2F84712C;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Header _componentC_Header_01_EA8273B5;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout12L_FlexV_D5798511;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout Layout_7;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout13L_FlexV_143F0E44;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout122L_FlexV_C595B2B4;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout1221L_FlexH_12FF1DEB;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public TextBox _componentC_TextBoxSingleLine_01_76A76299;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout1222L_FlexH_CF87C8DD;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Tizen.TV.FLUX.Component.Layout Layout_10;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout1223L_FlexH_58801D7E;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public TextBox _componentC_TextBoxMultiLine_01_1D49AEB4;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout14L_FlexH_9A273ED2;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout141L_FlexV_5B18D188;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_Frame_F6B2AF73;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_FlexH_B184FAC1;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public TextBox _componentC_TextBoxSingleLine_01_C186CCB4;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_Frame_D9762BD6;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ListV _componentP_ListV_01_6E745AF7;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_Frame_139075F1;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_FlexH_01758F2A;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public TextBox _componentC_TextBoxSingleLine_01_D6E0A6CD;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_Frame_806B6DC3;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ListV _componentP_ListV_01_FA6015E8;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout142L_FlexH_A5EFD3A9;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout1421L_FlexH_F95F56A5;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Main_List2_L_FlexH_CFA77D25 Layout_12;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout1422L_FlexV_52245898;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout14221L_FlexV_5069FCEA;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_FlexH_A188C39E;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public TextTileSingleLine _componentC_TextTileSingleLine_02_72AA8679;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _componentL_FlexH_02214068;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public TextBox _componentC_TextBoxSingleLine_01_D23242D1;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout14222L_FlexV_713C77DD;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ButtonBasicText _componentC_ButtonBasicText_01_3A9BE330;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ButtonBasicText _componentC_ButtonBasicText_01_2B8DE9CF;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ButtonBasicText _componentC_ButtonBasicText_01_CDFDCDCB;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ButtonBasicText _componentC_ButtonBasicText_01_6B7E4E81;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ButtonBasicText _componentC_ButtonBasicText_01_416FF53A;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public Layout _layout14223L_FlexV_16F4C3F3;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public ButtonBasicText _componentC_ButtonBasicText_01_F0965D8E;

		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private object eXamlData;
		private ___Type___For___RemoveEvent___ ___Info_Of_RemoveEvent___;
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private string GetEXamlPath()
		{
			return null;
		}
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void RemoveEventsInXaml()
		{
			___Info_Of_RemoveEvent___?.Call();
		}
		[GeneratedCode("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml()
		{
			RemoveEventsInXaml();
			this.DisposeXamlElements();
			eXamlData = null;
			mMainPortraitCHManager = null;
			_layout11L_FlexV_2F84712C = null;
			_componentC_Header_01_EA8273B5 = null;
			_layout12L_FlexV_D5798511 = null;
			Layout_7 = null;
			_layout13L_FlexV_143F0E44 = null;
			_layout122L_FlexV_C595B2B4 = null;
			_layout1221L_FlexH_12FF1DEB = null;
			_componentC_TextBoxSingleLine_01_76A76299 = null;
			_layout1222L_FlexH_CF87C8DD = null;
			Layout_10 = null;
			_layout1223L_FlexH_58801D7E = null;
			_componentC_TextBoxMultiLine_01_1D49AEB4 = null;
			_layout14L_FlexH_9A273ED2 = null;
			_layout141L_FlexV_5B18D188 = null;
			_componentL_Frame_F6B2AF73 = null;
			_componentL_FlexH_B184FAC1 = null;
			_componentC_TextBoxSingleLine_01_C186CCB4 = null;
			_componentL_Frame_D9762BD6 = null;
			_componentP_ListV_01_6E745AF7 = null;
			_componentL_Frame_139075F1 = null;
			_componentL_FlexH_01758F2A = null;
			_componentC_TextBoxSingleLine_01_D6E0A6CD = null;
			_componentL_Frame_806B6DC3 = null;
			_componentP_ListV_01_FA6015E8 = null;
			_layout142L_FlexH_A5EFD3A9 = null;
			_layout1421L_FlexH_F95F56A5 = null;
			Layout_12 = null;
			_layout1422L_FlexV_52245898 = null;
			_layout14221L_FlexV_5069FCEA = null;
			_componentL_FlexH_A188C39E = null;
			_componentC_TextTileSingleLine_02_72AA8679 = null;
			_componentL_FlexH_02214068 = null;
			_componentC_TextBoxSingleLine_01_D23242D1 = null;
			_layout14222L_FlexV_713C77DD = null;
			_componentC_ButtonBasicText_01_3A9BE330 = null;
			_componentC_ButtonBasicText_01_2B8DE9CF = null;
			_componentC_ButtonBasicText_01_CDFDCDCB = null;
			_componentC_ButtonBasicText_01_6B7E4E81 = null;
			_componentC_ButtonBasicText_01_416FF53A = null;
			_layout14223L_FlexV_16F4C3F3 = null;
			_componentC_ButtonBasicText_01_F0965D8E = null;
		}
		private void __InitComponentRuntime()
		{
			eXamlData = this.LoadFromEXamlByRelativePath<MainPortraitCHManager>(GetEXamlPath());
			mMainPortraitCHManager = this.FindByName<RootLayout>("mMainPortraitCHManager");
			_layout11L_FlexV_2F84712C = this.FindByName<Layout>("_layout11L_FlexV_2F84712C");
			_componentC_Header_01_EA8273B5 = this.FindByName<Header>("_componentC_Header_01_EA8273B5");
			_layout12L_FlexV_D5798511 = this.FindByName<Layout>("_layout12L_FlexV_D5798511");
			Layout_7 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("Layout_7");
			_layout13L_FlexV_143F0E44 = this.FindByName<Layout>("_layout13L_FlexV_143F0E44");
			_layout122L_FlexV_C595B2B4 = this.FindByName<Layout>("_layout122L_FlexV_C595B2B4");
			_layout1221L_FlexH_12FF1DEB = this.FindByName<Layout>("_layout1221L_FlexH_12FF1DEB");
			_componentC_TextBoxSingleLine_01_76A76299 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_76A76299");
			_layout1222L_FlexH_CF87C8DD = this.FindByName<Layout>("_layout1222L_FlexH_CF87C8DD");
			Layout_10 = this.FindByName<Tizen.TV.FLUX.Component.Layout>("Layout_10");
			_layout1223L_FlexH_58801D7E = this.FindByName<Layout>("_layout1223L_FlexH_58801D7E");
			_componentC_TextBoxMultiLine_01_1D49AEB4 = this.FindByName<TextBox>("_componentC_TextBoxMultiLine_01_1D49AEB4");
			_layout14L_FlexH_9A273ED2 = this.FindByName<Layout>("_layout14L_FlexH_9A273ED2");
			_layout141L_FlexV_5B18D188 = this.FindByName<Layout>("_layout141L_FlexV_5B18D188");
			_componentL_Frame_F6B2AF73 = this.FindByName<Layout>("_componentL_Frame_F6B2AF73");
			_componentL_FlexH_B184FAC1 = this.FindByName<Layout>("_componentL_FlexH_B184FAC1");
			_componentC_TextBoxSingleLine_01_C186CCB4 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_C186CCB4");
			_componentL_Frame_D9762BD6 = this.FindByName<Layout>("_componentL_Frame_D9762BD6");
			_componentP_ListV_01_6E745AF7 = this.FindByName<ListV>("_componentP_ListV_01_6E745AF7");
			_componentL_Frame_139075F1 = this.FindByName<Layout>("_componentL_Frame_139075F1");
			_componentL_FlexH_01758F2A = this.FindByName<Layout>("_componentL_FlexH_01758F2A");
			_componentC_TextBoxSingleLine_01_D6E0A6CD = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_D6E0A6CD");
			_componentL_Frame_806B6DC3 = this.FindByName<Layout>("_componentL_Frame_806B6DC3");
			_componentP_ListV_01_FA6015E8 = this.FindByName<ListV>("_componentP_ListV_01_FA6015E8");
			_layout142L_FlexH_A5EFD3A9 = this.FindByName<Layout>("_layout142L_FlexH_A5EFD3A9");
			_layout1421L_FlexH_F95F56A5 = this.FindByName<Layout>("_layout1421L_FlexH_F95F56A5");
			Layout_12 = this.FindByName<Main_List2_L_FlexH_CFA77D25>("Layout_12");
			_layout1422L_FlexV_52245898 = this.FindByName<Layout>("_layout1422L_FlexV_52245898");
			_layout14221L_FlexV_5069FCEA = this.FindByName<Layout>("_layout14221L_FlexV_5069FCEA");
			_componentL_FlexH_A188C39E = this.FindByName<Layout>("_componentL_FlexH_A188C39E");
			_componentC_TextTileSingleLine_02_72AA8679 = this.FindByName<TextTileSingleLine>("_componentC_TextTileSingleLine_02_72AA8679");
			_componentL_FlexH_02214068 = this.FindByName<Layout>("_componentL_FlexH_02214068");
			_componentC_TextBoxSingleLine_01_D23242D1 = this.FindByName<TextBox>("_componentC_TextBoxSingleLine_01_D23242D1");
			_layout14222L_FlexV_713C77DD = this.FindByName<Layout>("_layout14222L_FlexV_713C77DD");
			_componentC_ButtonBasicText_01_3A9BE330 = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_3A9BE330");
			_componentC_ButtonBasicText_01_2B8DE9CF = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_2B8DE9CF");
			_componentC_ButtonBasicText_01_CDFDCDCB = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_CDFDCDCB");
			_componentC_ButtonBasicText_01_6B7E4E81 = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_6B7E4E81");
			_componentC_ButtonBasicText_01_416FF53A = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_416FF53A");
			_layout14223L_FlexV_16F4C3F3 = this.FindByName<Layout>("_layout14223L_FlexV_16F4C3F3");
			_componentC_ButtonBasicText_01_F0965D8E = this.FindByName<ButtonBasicText>("_componentC_ButtonBasicText_01_F0965D8E");
		}
		private sealed class ___Type___For___RemoveEvent___
		{
			public ___Type___For___RemoveEvent___()
			{
			}

			public void Call()
			{
			}
		}


	}
}
