using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.NUI.Binding;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.TV.FLUX.Component
{
	/// <summary>
	/// This class defines the toggle text button component.<br />
	/// button label text can be change, when the button is pressed.
	/// </summary>
	public class ButtonToggleText : ButtonBase
	{
		/// <summary>
		/// A property containing a text list
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static readonly BindableProperty TextStringListProperty = BindableProperty.Create("TextStringList", typeof(List<string>), typeof(ButtonToggleText), null, propertyChanged: (bindable, oldValue, newValue) => { ((ButtonToggleText)bindable).privateTextStringList = (List<string>)newValue; }, defaultValueCreator: (bindable) => { return ((ButtonToggleText)bindable).privateTextStringList; });

		/// <summary>
		/// This class defines IndexChangedEvent's argument.
		/// It contains index.
		/// </summary>
		public class IndexChangedArgs : EventArgs
		{
			/// <summary>
			/// Index of text
			/// </summary>
			public int Index;
		}
		private EventHandler<IndexChangedArgs> indexChangedHandler;

		/// <summary>
		/// This event is sent when the button has clicked.
		/// </summary>
		public event EventHandler<IndexChangedArgs> IndexChangedEvent
		{
			add
			{
				indexChangedHandler += value;
			}
			remove
			{
				indexChangedHandler -= value;
			}
		}

		/// <summary>
		/// Starts at -1 so that the first UpdateText call, made when the list is set, advances to 0
		/// and shows the first string.
		/// </summary>
		private int index = -1; //text index
		private List<string> textStringList = new List<string>(); //Text and Tooltip String Lists

		/// <summary>
		/// A property containing a list of text strings
		/// </summary>
		public List<string> TextStringList
		{
			get { return (List<string>)GetValue(TextStringListProperty); }
			set { SetValue(TextStringListProperty, value); }
		}

		/// <summary>
		/// Setting the list copies it and advances the index by one from its old value. Replacing
		/// the list does not reset the cycle to the first entry unless the old value is past the
		/// end.
		/// </summary>
		private List<string> privateTextStringList
		{
			get { return textStringList; }
			set
			{
				textStringList?.Clear();
				value?.ForEach(s => { textStringList.Add(s); });

				UpdateText();
			}
		}

		/// <summary>
		///	Constructor
		/// </summary>
		public ButtonToggleText(string preset = "C_ButtonToggleText_01", string name=null) : base(preset, name)
		{
			Initialize();
		}

		///<internalonly/>
		public ButtonToggleText(string preset, string name, CapsuleTypes capsuleType) : base(preset, name, capsuleType)
		{
			Initialize();
		}

		protected override bool OnKeyEvent(object source, KeyEventArgs e)
		{
			switch (e.Key.State)
			{
				case Key.StateType.Down:
					if (e.Key.KeyPressedName == "Return")
					{
						AudioFeedback.Instance.Play(AudioFeedback.Pattern.Select);
						PlayPressFeedbackAnimation();

						// A disabled button still gives audio and animation feedback, but the text
						// does not change.
						if (Disabled) return false;

						UpdateText();
						AddIndexChangedEvent();
						return true;
					}
					break;
				default:
					break;
			}

			return false;
		}

		/// <summary>
		/// Dispose
		/// </summary>
		protected override void Dispose(DisposeTypes type)
		{
			if (disposed)
			{
				return;
			}

			if (type == DisposeTypes.Explicit)
			{
				textStringList?.Clear();
				textStringList = null;
				Execute -= OnExecute;
			}

			base.Dispose(type);
		}

		private void Initialize()
		{
			Execute += OnExecute;
		}

		private void AddIndexChangedEvent()
		{
			IndexChangedArgs args = new IndexChangedArgs
			{
				Index = index
			};
			indexChangedHandler?.Invoke(this, args);
		}

		/// <summary>
		/// Advances and wraps the index. With 3 strings it goes 0, 1, 2, 0. An empty list resets to
		/// -1, so -1 is what listeners receive.
		/// </summary>
		private void UpdateText()
		{
			if (textStringList.Count == 0)
			{
				index = -1;
				if (buttonBasicPreset.Label != null)
				{
					buttonBasicPreset.Label.Text = "";
				}
				return;
			}

			index++;
			if (index >= textStringList.Count)
			{
				index = 0;
			}

			if (buttonBasicPreset.Label != null)
			{
				buttonBasicPreset.Label.Text = textStringList[index];
			}
		}

		private void OnExecute(object sender, ExecuteEventArgs e)
		{
			UpdateText();
			AddIndexChangedEvent();
		}
	}
}
