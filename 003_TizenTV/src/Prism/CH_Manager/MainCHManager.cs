using Tizen.NUI.Xaml;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.TV.Prism.CH_Manager
{
	/// <summary>
	/// *.xaml의 최상위 Object에 대한 partial class입니다.<br />
	/// *.xaml에 정의된 UI내용이 InitializeComponent()를 통해 eXaml Engine에 의해 자동 생성됩니다.
	/// </summary>
	/// <remarks>이 class 내부에는 UI Constructor 로직을 구현할 수 있는데, InitializeComponent() 호출 이전/이후를 구분해서 사용해야 합니다.<br />
	/// 예) eXaml Engine에서 생성된 Members들을 접근해서 특정 로직 추가시는 InitializeComponent() 호출 이후에 구현.<br />
	/// InitializeComponent() 호출 이전에는 필수적으로 들어가는 내용만... (e.g. InitializeComponent())</remarks>
	[XamlFilePath("res/layout/MainCHManager.xaml")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainCHManager : Tizen.TV.FLUX.Component.RootLayout
	{
		/// <summary>
		/// Only an explicit Dispose runs ExitXaml. Implicit disposal leaves the loaded elements and
		/// member references as they are.
		/// </summary>
		public MainCHManager(Tizen.NUI.Layer parent, LayoutTypes type, bool enableDefaultBackground) : base(parent, type, enableDefaultBackground)
		{
			// This must come first. The named members stay null until it has run, so SetProperties
			// and InitializeAppLogic would find nothing before it.
			InitializeComponent();

			SetProperties();

			// Overrides run after the lists are centred, so they see the final align and rearrange
			// settings.
			InitializeAppLogic();
			UpdateLayout();
		}

		/// <summary>사용자 코드를 추가하는 영역입니다. 해당 영역에는 xaml에서 기술한 object의 선언이 필요하지 않습니다.</summary>
		protected virtual void InitializeAppLogic()
		{
		}

		/// <summary>
		/// Only the two ListV members are centred. ListV_1 is of another type and keeps its own
		/// layout settings.
		/// </summary>
		private void SetProperties()
		{
			// The "as" cast yields null when the list has no "RootLayout" element or that element
			// is not a Layout, and the list is then left as it is. A null list member itself is
			// not guarded here.
			var layout1 = ((Component)_componentP_ListV_01_E140D21B).GetElement("RootLayout") as Layout;
			if (layout1 != null)
			{
				layout1.LayoutParam.Align = Aligns.Center;
				// Align and Rearrange are set together, so the centred items are arranged around
				// the indexed item.
				layout1.LayoutParam.Rearrange = RearrangeRules.On;
			}

			var layout2 = ((Component)_componentP_ListV_01_EE220D77).GetElement("RootLayout") as Layout;
			if (layout2 != null)
			{
				layout2.LayoutParam.Align = Aligns.Center;
				layout2.LayoutParam.Rearrange = RearrangeRules.On;
			}
		}

		protected override void Dispose(Tizen.NUI.DisposeTypes type)
		{
			// A second Dispose call returns here, so ExitXaml never runs twice on members it has
			// already set to null.
			if (Disposed)
			{
				return;
			}

			if (type == Tizen.NUI.DisposeTypes.Explicit)
			{
				// After this call every named member is null. Code that runs after an explicit
				// dispose must not reach the layout through these fields.
				ExitXaml();
			}

			// The base dispose runs last, after this class has released its own elements.
			base.Dispose(type);
		}
	}
}
