/*
 * Builds a vertical linear layout holding one multi-line text box, with sizes, theme colours and
 * padding set in code. The constructor runs InitializeComponent to create the views, then
 * SetProperties and the overridable InitializeAppLogic, and finally UpdateLayout. Explicit
 * disposal runs ExitXaml, which removes the XAML elements and clears the view fields.
 */
using System.ComponentModel;
using Tizen.NUI;
using Tizen.TV.FLUX.Component;
using Tizen.TV.FLUX;
using Tizen.NUI.BaseComponents;

using Common = Tizen.TV.App.ChannelList.Common;

namespace Tizen.TV.Prism.CH_Manager
{
	[global::Tizen.NUI.Xaml.XamlFilePathAttribute("res/layout/Text_Guide1_L_FlexV_174D92F9.xaml")]
	[global::Tizen.NUI.Xaml.XamlCompilationAttribute(global::Tizen.NUI.Xaml.XamlCompilationOptions.Compile)]
	public class Text_Guide1_L_FlexV_174D92F9: global::Tizen.TV.FLUX.Component.Layout
	{
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.Layout mText_Guide1_L_FlexV_174D92F9;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		public global::Tizen.TV.FLUX.Component.TextBox _componentC_TextBoxMultiLine_01_1BFD3849;
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private object eXamlData;

		/// <summary>
		/// Subclasses that override InitializeAppLogic see fully built child views, because it runs
		/// after InitializeComponent and before UpdateLayout.
		/// </summary>
		public Text_Guide1_L_FlexV_174D92F9() : base(LayoutTypes.LinearVertical)
		{
			this.InitializeComponent();
			this.SetProperties();
			this.InitializeAppLogic();
			UpdateLayout();
		}

		protected virtual void InitializeAppLogic()
		{
		}

		private void SetProperties()
		{
		}

		/// <summary>
		/// A second Dispose call returns at once; XAML teardown happens only on explicit disposal.
		/// </summary>
		protected override void Dispose(DisposeTypes type)
		{
			if(Disposed)
			{
				return;
			}

			if(type == DisposeTypes.Explicit)
			{
				ExitXaml();
			}
			base.Dispose(type);
		}

		/// <summary>
		/// Registers the root and the text box in a name scope under the same names that
		/// __InitComponentRuntime later looks up, so those strings must stay in step.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void InitializeComponent()
		{
			__Info_Of_RemoveEvent___ = new __Type___For___RemoveEvent___();
			global::Tizen.TV.FLUX.Component.LayoutTypes layoutType = global::Tizen.TV.FLUX.Component.LayoutTypes.LinearVertical;
			global::Tizen.TV.FLUX.Component.LayoutTypes rootLayoutType = global::Tizen.TV.FLUX.Component.LayoutTypes.LinearVertical;
			global::Tizen.TV.FLUX.Component.Padding rootPadding = new global::Tizen.TV.FLUX.Component.Padding();
			global::Tizen.TV.FLUX.Component.RootLayoutParam rootLayoutParam = new global::Tizen.TV.FLUX.Component.RootLayoutParam(rootLayoutType);
			var textBoxStyle = "C_TextBoxMultiLine_01";
			global::Tizen.TV.FLUX.Component.TextBox textBox;
			((global::Tizen.NUI.Binding.BindableObject)(textBox = new global::Tizen.TV.FLUX.Component.TextBox(textBoxStyle))).IsCreateByXaml = true;
			global::Tizen.TV.FLUX.Component.LayoutItemParam textBoxLayoutParam = new global::Tizen.TV.FLUX.Component.LayoutItemParam();
			global::Tizen.NUI.Extents textBoxPadding = new global::Tizen.NUI.Extents();
			var _this = this;
			((global::Tizen.NUI.Binding.BindableObject)(_this)).IsCreateByXaml = true;
			global::Tizen.NUI.Binding.Internals.NameScope scope = new global::Tizen.NUI.Binding.Internals.NameScope();
			global::Tizen.NUI.Binding.Internals.NameScope.SetNameScope(this, scope);
			((global::Tizen.NUI.Binding.Internals.INameScope)scope).RegisterName(("mText_Guide1_L_FlexV_174D92F9"), (_this));
			if(((global::Tizen.NUI.Binding.Element)_this).StyleId == null) ((global::Tizen.NUI.Binding.Element)_this).StyleId = ("mText_Guide1_L_FlexV_174D92F9");
			((global::Tizen.NUI.Binding.Internals.INameScope)scope).RegisterName(("_componentC_TextBoxMultiLine_01_1BFD3849"), (textBox));
			if(((global::Tizen.NUI.Binding.Element)(textBox)).StyleId == null) ((global::Tizen.NUI.Binding.Element)(textBox)).StyleId = ("_componentC_TextBoxMultiLine_01_1BFD3849");
			mText_Guide1_L_FlexV_174D92F9 = _this;
			_componentC_TextBoxMultiLine_01_1BFD3849 = textBox;
			((global::Tizen.NUI.BaseComponents.View)_this).Name = ("Text_Guide1_L_FlexV_174D92F9");
			((global::Tizen.TV.FLUX.FluxView)_this).UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("118, 89");
			((global::Tizen.TV.FLUX.FluxView)_this).MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("69, -99999");
			((global::Tizen.TV.FLUX.FluxView)_this).MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("131, -99999");
			_this.ThemeBackgroundColorChip = ("CC_BG200");
			((global::Tizen.TV.FLUX.Component.FluxLayoutParam)rootLayoutParam).Align = (global::Tizen.TV.FLUX.Component.Aligns)(5);
			((global::Tizen.TV.FLUX.Component.FluxLayoutParam)rootLayoutParam).ItemGap = 0;
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)rootLayoutParam).WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)(2);
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)rootLayoutParam).HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)(1);
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)rootLayoutParam).Weight = 1;
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)rootLayoutParam).ExpandWidthToUIArea = (bool)false;
			((global::Tizen.TV.FLUX.Component.FluxLayoutParam)rootLayoutParam).Rearrange = (global::Tizen.TV.FLUX.Component.RearrangeRules)(1);
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)rootLayoutParam).Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)(0);
			rootPadding.Top = (int)3;
			rootPadding.Right = (int)0;
			rootPadding.Bottom = (int)0;
			rootPadding.Left = (int)0;
			((global::Tizen.TV.FLUX.Component.FluxLayoutParam)rootLayoutParam).Padding = rootPadding;
			_this.LayoutParam = (global::Tizen.TV.FLUX.Component.FluxLayoutParam)rootLayoutParam;
			((global::Tizen.NUI.BaseComponents.View)textBox).Name = ("_componentC_TextBoxMultiLine_01_1BFD3849");
			((global::Tizen.TV.FLUX.FluxView)textBox).UnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("112, 28");
			((global::Tizen.TV.FLUX.FluxView)textBox).MinimumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			((global::Tizen.TV.FLUX.FluxView)textBox).MaximumUnitSize = (global::Tizen.TV.FLUX.UnitSize)new global::Tizen.TV.FLUX.UnitSizeTypeConverter().ConvertFromInvariantString("0, 0");
			textBox.PointSize = (int)(32);
			textBox.ThemeTextColorPreset = ("CP_Info180");
			textBox.TextWeight = "QuavilorOneUI_400";
			textBox.HorizontalAlign = global::Tizen.NUI.HorizontalAlignment.Center;
			textBox.VerticalAlign = global::Tizen.NUI.VerticalAlignment.Top;
			textBox.OverflowOption = (uint)(3);
			textBox.Text = ("Text32 Text32 Text32 Text32\nText32 Text32 Text32 Text32\nText32 Text32 Text32 Text32\nText32 Text32 Text32 Text32");
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)textBoxLayoutParam).WidthResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)(2);
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)textBoxLayoutParam).HeightResizePolicy = (global::Tizen.TV.FLUX.Component.ResizePolicyTypes)(2);
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)textBoxLayoutParam).Weight = 0;
			((global::Tizen.TV.FLUX.Component.LayoutItemParam)textBoxLayoutParam).Omission = (global::Tizen.TV.FLUX.Component.OmissionRules)(0);
			((global::Tizen.TV.FLUX.Component.ComponentBase)textBox).LayoutParam = textBoxLayoutParam;
			textBoxPadding.Start = (ushort)0;
			textBoxPadding.End = (ushort)0;
			textBoxPadding.Top = (ushort)0;
			textBoxPadding.Bottom = (ushort)0;
			textBox.UnitPadding = textBoxPadding;
			_this.Add(textBox);
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private string GetEXamlPath()
		{
			return null;
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		private void RemoveEventsInXaml()
		{
			__Info_Of_RemoveEvent___?.Call();
		}

		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Tizen.NUI.Xaml.Build.Tasks.XamlG", "4.0.0.0")]
		internal void ExitXaml()
		{
			// Event removal runs before the elements are disposed, and the fields are cleared
			// last, so later access to them yields null.
			this.RemoveEventsInXaml();
			global::Tizen.NUI.EXaml.EXamlExtensions.DisposeXamlElements(this);
			this.eXamlData = null;
			this.mText_Guide1_L_FlexV_174D92F9 = null;
			this._componentC_TextBoxMultiLine_01_1BFD3849 = null;
		}

		private void __InitComponentRuntime()
		{
			// GetEXamlPath returns null here, so this call receives a null relative path.
			this.eXamlData = global::Tizen.NUI.EXaml.EXamlExtensions.LoadFromEXamlByRelativePath<global::Tizen.TV.Prism.CH_Manager.Text_Guide1_L_FlexV_174D92F9>(this, GetEXamlPath());
			// Fields are looked up by the names registered in InitializeComponent; a renamed
			// element would come back from FindByName unmatched.
			this.mText_Guide1_L_FlexV_174D92F9 = (global::Tizen.TV.FLUX.Component.Layout)((global::Tizen.NUI.Binding.Element)this).FindByName<global::Tizen.TV.FLUX.Component.Layout>("mText_Guide1_L_FlexV_174D92F9");
			this._componentC_TextBoxMultiLine_01_1BFD3849 = (global::Tizen.TV.FLUX.Component.TextBox)((global::Tizen.NUI.Binding.Element)this).FindByName<global::Tizen.TV.FLUX.Component.TextBox>("_componentC_TextBoxMultiLine_01_1BFD3849");
		}

		private __Type___For___RemoveEvent___ __Info_Of_RemoveEvent___;
		/// <summary>
		/// Holder whose Call is invoked from RemoveEventsInXaml; it has no events to remove, so the
		/// call does nothing.
		/// </summary>
		private sealed class __Type___For___RemoveEvent___
		{
			public __Type___For___RemoveEvent___()
			{
			}

			public void Call()
			{
			}
		}
	}
}
