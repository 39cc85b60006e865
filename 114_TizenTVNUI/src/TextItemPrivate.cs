/*
 * Merges a partial Attributes set into the item's stored textItemAttrs, then pushes those stored
 * values onto the child views. Every Update* method copies a field only when the incoming value is
 * set (non-null or HasValue), so a later partial update keeps earlier values for the fields it
 * leaves empty. ApplyAttributes then runs the Apply* steps in a fixed order, reading textItemAttrs
 * together with item state such as isFocused, isSelected, selectedType, mainIconType and
 * mainIconSize. Main icon and main text layout derive sizes and positions from the style type
 * state, the configured gaps and the space taken by the check box and check icon.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;


namespace Tizen.TV.NUI
{
	/// <summary>
	/// TextItem class to implement private behaviors.
	/// </summary>
	public partial class TextItem : Control
	{
		#region Private function

		/// <summary>
		/// Creates the stored CheckBoxViewAttrs holder only when the incoming attributes carry one.
		/// Then CheckBoxAttrs, Size and Position are each replaced only when the incoming one is
		/// non-null. A null incoming CheckBoxViewAttrs leaves everything stored unchanged.
		/// </summary>
		private void UpdateComponentsAttrsForCheckBox(Attributes attrs)
		{
			if ( attrs.CheckBoxViewAttrs != null )
			{
				if ( this.textItemAttrs.CheckBoxViewAttrs == null )
				{
					this.textItemAttrs.CheckBoxViewAttrs = new CheckBoxViewAttributes();
				}
				TNLog.I("Update CheckBox Attributes");
				if ( attrs.CheckBoxViewAttrs.CheckBoxAttrs != null )
				{
					this.textItemAttrs.CheckBoxViewAttrs.CheckBoxAttrs = attrs.CheckBoxViewAttrs.CheckBoxAttrs;
				}
				if ( attrs.CheckBoxViewAttrs.Size != null )
				{
					this.textItemAttrs.CheckBoxViewAttrs.Size = attrs.CheckBoxViewAttrs.Size;
				}
				if ( attrs.CheckBoxViewAttrs.Position != null )
				{
					this.textItemAttrs.CheckBoxViewAttrs.Position = attrs.CheckBoxViewAttrs.Position;
				}

			}
		}

		/// <summary>
		/// Runs the per-component merges one after another on the same incoming attributes.
		/// </summary>
		private void UpdateComponentsAttrs(Attributes attrs)
		{
			UpdateComponentsAttrsForProgressBar(attrs);
			UpdateComponentsAttrsForSwitch(attrs);
			UpdateComponentsAttrsForSlider(attrs);
			UpdateComponentsAttrsForCheckBox(attrs);
		}

		/// <summary>
		/// Reads attrs.AnimationAttrs without a null check, so it must only be reached after that
		/// has been checked, as UpdateAnimationAttrs does. It also creates the stored
		/// AnimationAttrs when missing, which the later Dim and Selected assignments in
		/// UpdateAnimationAttrs depend on.
		/// </summary>
		private void UpdateAnimationAttrsForFocus(Attributes attrs)
		{
			if (textItemAttrs.AnimationAttrs == null)
			{
				textItemAttrs.AnimationAttrs = new AnimationAttributes();
			}

			if (attrs.AnimationAttrs.FocusedInScaleDuration.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusedInScaleDuration = attrs.AnimationAttrs.FocusedInScaleDuration;
			}

			if (attrs.AnimationAttrs.FocusedInOpacityDuration.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusedInOpacityDuration = attrs.AnimationAttrs.FocusedInOpacityDuration;
			}

			if (attrs.AnimationAttrs.FocusedOutScaleDuration.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusedOutScaleDuration = attrs.AnimationAttrs.FocusedOutScaleDuration;
			}

			if (attrs.AnimationAttrs.FocusedOutOpacityDuration.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusedOutOpacityDuration = attrs.AnimationAttrs.FocusedOutOpacityDuration;
			}

			if (attrs.AnimationAttrs.FocusInScale.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusInScale = attrs.AnimationAttrs.FocusInScale;
			}

			if (attrs.AnimationAttrs.FocusOutScale.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusOutScale = attrs.AnimationAttrs.FocusOutScale;
			}

			if (attrs.AnimationAttrs.FocusInOpacity.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusInOpacity = attrs.AnimationAttrs.FocusInOpacity;
			}

			if (attrs.AnimationAttrs.FocusOutOpacity.HasValue)
			{
				textItemAttrs.AnimationAttrs.FocusOutOpacity = attrs.AnimationAttrs.FocusOutOpacity;
			}
		}
		private void UpdateAnimationAttrs(Attributes attrs)
		{
			TNLog.I("Update Animation Attributes");
			// With no incoming animation attributes, the stored animation settings are left
			// exactly as they were.
			if ( attrs.AnimationAttrs == null )
			{
				return;
			}

			// Must run before the assignments below, because it is what creates
			// textItemAttrs.AnimationAttrs when it does not exist yet.
			UpdateAnimationAttrsForFocus(attrs);

			if ( attrs.AnimationAttrs.DimInOpacity.HasValue)
			{
				textItemAttrs.AnimationAttrs.DimInOpacity = attrs.AnimationAttrs.DimInOpacity;
			}

			if ( attrs.AnimationAttrs.DimOutOpacity.HasValue)
			{
				textItemAttrs.AnimationAttrs.DimOutOpacity = attrs.AnimationAttrs.DimOutOpacity;
			}

			if ( attrs.AnimationAttrs.SelectedDurationFirst.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedDurationFirst = attrs.AnimationAttrs.SelectedDurationFirst;
			}

			if ( attrs.AnimationAttrs.SelectedDurationSecond.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedDurationSecond = attrs.AnimationAttrs.SelectedDurationSecond;
			}

			if ( attrs.AnimationAttrs.SelectedScaleFirst.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedScaleFirst = attrs.AnimationAttrs.SelectedScaleFirst;
			}

			if ( attrs.AnimationAttrs.SelectedScaleSecond.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedScaleSecond = attrs.AnimationAttrs.SelectedScaleSecond;
			}

			if ( attrs.AnimationAttrs.SelectedInOpacity.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedInOpacity = attrs.AnimationAttrs.SelectedInOpacity;
			}

			if ( attrs.AnimationAttrs.SelectedOutOpacity.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedOutOpacity = attrs.AnimationAttrs.SelectedOutOpacity;
			}

			if ( attrs.AnimationAttrs.SelectedInOffsetX.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedInOffsetX = attrs.AnimationAttrs.SelectedInOffsetX;
			}

			if ( attrs.AnimationAttrs.SelectedOutOffsetX.HasValue)
			{
				textItemAttrs.AnimationAttrs.SelectedOutOffsetX = attrs.AnimationAttrs.SelectedOutOffsetX;
			}
		}

		/// <summary>
		/// Copies the nullable type, enlarge and high-contrast states; an unset incoming state
		/// keeps the stored one.
		/// </summary>
		private void UpdateInternalAttrsForState(Attributes attrs)
		{
			if (attrs.typeState.HasValue)
			{
				textItemAttrs.typeState = attrs.typeState;
			}

			if (attrs.enlargeState.HasValue)
			{
				textItemAttrs.enlargeState = attrs.enlargeState;
			}

			if (attrs.highContrastState.HasValue)
			{
				textItemAttrs.highContrastState = attrs.highContrastState;
			}

		}

		/// <summary>
		/// Each gap is overwritten only when the incoming value is set. The layout code below reads
		/// parentGap, siblingGap and mainSubTextGap, treating unset ones as 0.
		/// </summary>
		private void UpdateInternalAttrsForGap(Attributes attrs)
		{
			if(attrs.parentGap.HasValue)
			{
				textItemAttrs.parentGap = attrs.parentGap;
			}

			if(attrs.siblingGap.HasValue)
			{
				textItemAttrs.siblingGap = attrs.siblingGap;
			}

			if(attrs.siblingGap2.HasValue)
			{
				textItemAttrs.siblingGap2 = attrs.siblingGap2;
			}

			if(attrs.informationGap.HasValue)
			{
				textItemAttrs.informationGap = attrs.informationGap;
			}

			if(attrs.mainSubTextGap.HasValue)
			{
				textItemAttrs.mainSubTextGap = attrs.mainSubTextGap;
			}

			if(attrs.iconTextGap.HasValue)
			{
				textItemAttrs.iconTextGap = attrs.iconTextGap;
			}

			if(attrs.checkIconGap.HasValue)
			{
				textItemAttrs.checkIconGap = attrs.checkIconGap;
			}
		}
		/// <summary>
		/// Text styles are reference values and are replaced only when the incoming one is
		/// non-null.
		/// </summary>
		private void UpdateInternalAttrsForStyle(Attributes attrs)
		{
			if (attrs.mainTextStyle != null)
			{
				textItemAttrs.mainTextStyle = attrs.mainTextStyle;
			}

			if (attrs.subText1Style != null)
			{
				textItemAttrs.subText1Style = attrs.subText1Style;
			}

			if (attrs.subText2Style != null)
			{
				textItemAttrs.subText2Style = attrs.subText2Style;
			}

			if (attrs.iconTextStyle != null)
			{
				textItemAttrs.iconTextStyle = attrs.iconTextStyle;
			}
		}

		/// <summary>
		/// Mixes nullable numbers (HasValue checks) and references (null checks). In both cases a
		/// missing incoming value keeps the stored one.
		/// </summary>
		private void UpdateInternalAttrsForOthers(Attributes attrs)
		{
			if(attrs.textAreaRatio.HasValue)
			{
				textItemAttrs.textAreaRatio = attrs.textAreaRatio;
			}

			if(attrs.mainTextHeight.HasValue)
			{
				textItemAttrs.mainTextHeight = attrs.mainTextHeight;
			}

			if(attrs.subText1Height.HasValue)
			{
				textItemAttrs.subText1Height = attrs.subText1Height;
			}

			if(attrs.checkIconWidth.HasValue)
			{
				textItemAttrs.checkIconWidth = attrs.checkIconWidth;
			}

			if(attrs.checkIconPosition != null)
			{
				textItemAttrs.checkIconPosition = attrs.checkIconPosition;
			}

			if(attrs.bgColorForSelectedOptional != null)
			{
				textItemAttrs.bgColorForSelectedOptional = attrs.bgColorForSelectedOptional;
			}

			if(attrs.normalOptionalBorder != null)
			{
				textItemAttrs.normalOptionalBorder = attrs.normalOptionalBorder;
			}

			if(attrs.normalOptionalBorderFor9Patch != null)
			{
				textItemAttrs.normalOptionalBorderFor9Patch = attrs.normalOptionalBorderFor9Patch;
			}

			if(attrs.normalOptionalURL != null)
			{
				textItemAttrs.normalOptionalURL = attrs.normalOptionalURL;
			}

		}

		/// <summary>
		/// The four merges write different fields of textItemAttrs, so their order does not change
		/// the result.
		/// </summary>
		private void UpdateInternalAttrs(Attributes attrs)
		{
			TNLog.I("Update Internal Attributes");

			UpdateInternalAttrsForState(attrs);
			UpdateInternalAttrsForGap(attrs);
			UpdateInternalAttrsForStyle(attrs);
			UpdateInternalAttrsForOthers(attrs);
		}

		/// <summary>
		/// Reads only stored values, so new attributes must be merged by the Update* methods before
		/// this call for them to show.
		/// </summary>
		private void ApplyAttributes()
		{
			TNLog.I("Apply Attributes");
			
			ApplyBgView();
			ApplyListLineView();
			ApplyMainIcon();
			ApplyCheckIcon();
			ApplyInformationIcon();
			ApplyMainText();
			ApplySubText1();
			ApplySubText2();
			ApplyIconText();
			ApplyComponents();
			ApplyCheckBox();
			ApplyAnimation();
		}

		/// <summary>
		/// Chooses the Focused, Selected or Normal background; focus takes priority over selection.
		/// The Selected background is used only for WhiteSingleline05 and WhiteSingleline06, or for
		/// the three _Expand states when selectedType is Optional. For example, a selected
		/// WhiteSingleline01 item, or a selected WhiteSingleline01_Expand item that is not
		/// Optional, gets the Normal background.
		/// </summary>
		private void ApplyBgView()
		{
			if (this.backgroundView == null)
			{
				return;
			}

			TNLog.I("Apply BGView");
			if (isFocused)
			{
				UpdateBGImage(CurrentState.Focused);
			} 
			else
			{
				bool isSelectedNormal;
				TypeState state = this.StyleTypeState();

				if ( !isSelected )
				{
					isSelectedNormal = false;
				}
				else
				{
					switch(state)
					{
						case TypeState.WhiteSingleline05:
						case TypeState.WhiteSingleline06:
						{
							isSelectedNormal = true;
							break;
						}

						default:
						{
							if ( state == TypeState.WhiteSingleline01_Expand && selectedType == SelectedTypes.Optional)
							{
								isSelectedNormal = true;
							}
							else if ( state == TypeState.WhiteSingleline02_Expand && selectedType == SelectedTypes.Optional)
							{
								isSelectedNormal = true;
							}
							else if ( state == TypeState.WhiteMultiline01_Expand && selectedType == SelectedTypes.Optional)
							{
								isSelectedNormal = true;
							}
							else
							{
								isSelectedNormal = false;
							}
							break;
						}
					}
				}

				if ( isSelectedNormal)
				{
					// A focus-out animation still playing is cancelled before the Selected image
					// is set, so it does not keep running on the view after this switch.
					if (focusOutAni != null && focusOutAni.State == AnimationPlayer.States.Playing)
					{
						focusOutAni.Stop(AnimationPlayer.EndActions.Cancel);
					}

					UpdateBGImage(CurrentState.Selected);
				}
				else
				{
					UpdateBGImage(CurrentState.Normal);
				}
			}

			// Opacity is reset to fully opaque on every path, whichever image was chosen.
			this.backgroundView.Opacity = 1.0f;
		}

		private void ApplyListLineView()
		{

			// Initialization runs before the attribute checks below, so it happens even when there
			// are no list line attributes.
			InitializeListLineView();

			
			TNLog.I("Apply ListLineView");

			if (textItemAttrs.ListLineImageAttrs == null)
			{
				return;
			}

			if (this.listLineView == null)
			{
				return;
			}

			if (textItemAttrs.ListLineImageAttrs.ResourceURL != null)
			{
				string url = textItemAttrs.ListLineImageAttrs.ResourceURL;
				TNLog.I("url = " + url);
				listLineView.SetImage(url);
			}

			if (textItemAttrs.ListLineImageAttrs.Size != null)
			{
				float width = textItemAttrs.ListLineImageAttrs.Size.Width;
				float height = textItemAttrs.ListLineImageAttrs.Size.Height;
				TNLog.I("width = " + width + ", height = " + height);

				// Size is cast to int, which truncates: a width of 1.9 becomes 1.
				listLineView.Size2D = new Size2D((int)width, (int)height);
			}

		}

		/// <summary>
		/// The image comes from mainIconURL when it is set; otherwise it comes from
		/// MainIconAttrs.ResourceURL. Geometry comes from mainIconSize when it is set, with a
		/// computed position. Otherwise the size and position come straight from MainIconAttrs.
		/// </summary>
		private void ApplyMainIcon()
		{

			if (textItemAttrs.MainIconAttrs == null)
			{
				return;
			}

			InitializeMainIcon();

			TNLog.I("Apply MainIcon");

			if (mainIconURL != null)
			{
				TNLog.I("mainIconURL = " + mainIconURL);
				mainIcon.SetImage(mainIconURL);
			}
			else
			{
				if (textItemAttrs.MainIconAttrs.ResourceURL != null)
				{
					string url = textItemAttrs.MainIconAttrs.ResourceURL;
					TNLog.I("MainIconAttrs.ResourceURL = " + url);
					mainIcon.SetImage(url);
				}
			}
			TypeState state = this.StyleTypeState();
			TNLog.I("typeState = " + state);

			if (mainIconSize != null)
			{
				int width = mainIconSize.Width;
				int height = mainIconSize.Height;
				TNLog.I("mainIconSize, width = " + width + ", height = " + height);

				mainIcon.Size2D = new Size2D(width, height);

				float containerHeight = this.Size2D.Height;
				float x = 0;
				float y = 0;

				// For styled states, x is parentGap (0 if unset) and the icon is centred
				// vertically in the container. For WhiteMultiline01 states with a small icon, the
				// block of main text, gap and sub text is centred first. The icon is then centred
				// against the main text line. Example: container 120, main 40, sub 30, gap 10,
				// icon 20 gives (120-40-30-10)/2 + (40-20)/2 = 20 + 10 = 30.
				if (state != TypeState.None)
				{
					if (textItemAttrs.parentGap.HasValue)
					{
						x = textItemAttrs.parentGap.Value;
					}

					if (( state == TypeState.WhiteMultiline01 || state == TypeState.WhiteMultiline01_Expand ) && mainIconType == MainIconTypes.Small)
					{
						float mainTextHeight = 0;
						if (textItemAttrs.mainTextHeight.HasValue)
						{
							mainTextHeight = textItemAttrs.mainTextHeight.Value;
						}
						float subText1Height = 0;
						if (textItemAttrs.subText1Height.HasValue)
						{
							subText1Height = textItemAttrs.subText1Height.Value;
						}
						float mainSubTextGap = 0;
						if (textItemAttrs.mainSubTextGap.HasValue)
						{
							mainSubTextGap = textItemAttrs.mainSubTextGap.Value;
						}
						y = (containerHeight - mainTextHeight - subText1Height - mainSubTextGap) / 2 + (mainTextHeight - height) / 2;
					}
					else
					{
						y = (containerHeight - height) / 2;
					}

					TNLog.I("mainIconHeight = " + height + ", x = " + x + ", y = " + y);
				}
				else
				{
					// With no style state, the position from MainIconAttrs is used, or (0, 0) when
					// none is given.
					if (textItemAttrs.MainIconAttrs.Position != null)
					{
						x = textItemAttrs.MainIconAttrs.Position.X;
						y = textItemAttrs.MainIconAttrs.Position.Y;
					}
				}
				TNLog.I("x = " + x + ", y = " + y);

				// x is shifted right by the space the check box takes, so the icon starts after
				// it.
				mainIcon.Position = new Position(x + UsedSpaceByCheckBox(), y, 0);

			}
			else
			{
				if (textItemAttrs.MainIconAttrs.Size != null)
				{
					float width = textItemAttrs.MainIconAttrs.Size.Width;
					float height =  textItemAttrs.MainIconAttrs.Size.Height;
					TNLog.I("MainIconAttrs.Size, width = " + width + ", height = " + height);

					mainIcon.Size2D = new Size2D((int)width, (int)height);
				}

				if (textItemAttrs.MainIconAttrs.Position != null)
				{
					float x = textItemAttrs.MainIconAttrs.Position.X;
					float y = textItemAttrs.MainIconAttrs.Position.Y;
					TNLog.I("x = " + x + ", y = " + y);

					mainIcon.Position = new Position(x + UsedSpaceByCheckBox(), y , 0);
				}
			}

			TNLog.I("isMainIconEnabled = " + isMainIconEnabled);

			// For the single-line states listed, visibility follows isMainIconEnabled. For
			// WhiteMultiline01 states, a Large icon is always shown and a Small one follows the
			// flag. Any other state leaves the current visibility untouched.
			switch(state)
			{
				case TypeState.WhiteSingleline01:
				case TypeState.WhiteSingleline01_Expand:
				case TypeState.WhiteSingleline03:
				case TypeState.WhiteSingleline05:
				case TypeState.WhiteSingleline06:
				{
					if (isMainIconEnabled)
					{
						mainIcon.Show();
					}
					else
					{
						mainIcon.Hide();
					}
					break;
				}
				case TypeState.WhiteMultiline01:
				case TypeState.WhiteMultiline01_Expand:
				{
					if (mainIconType == MainIconTypes.Small)
					{
						if (isMainIconEnabled)
						{
							mainIcon.Show();
						}
						else
						{
							mainIcon.Hide();
						}
					}
					else if (mainIconType == MainIconTypes.Large)
					{
						mainIcon.Show();
					}
					break;
				}
			}


			// In right-to-left layout the icon is repositioned after the left-to-right position
			// above has been set.
			if ( uiDirection == UIDirection.RTL )
			{
				RelayoutMainIcon();
			}
		}

		/// <summary>
		/// Size is applied before position, content, common attributes, scrolling and markup.
		/// ApplyMainTextSize also records mainTextWidth as its last step.
		/// </summary>
		private void ApplyMainText()
		{
			if (textItemAttrs.MainTextAttrs == null)
			{
				return;
			}

			InitializeMainText();

			TNLog.I("Apply MainText");

			ApplyMainTextSize();
			ApplyMainTextPosition();
			ApplyMainTextContent();
			ApplyMainTextCommonAttrs();
			UpdateMainTextScroll();
			ApplyMainTextMarkup();
		}

		private void ApplyMainTextSize()
		{
			if (mainText == null || textItemAttrs.MainTextAttrs == null)
			{
				return;
			}

			TNLog.I("Apply MainText Size");
			TypeState state = this.StyleTypeState();

			// States not listed in the switch below, including None, keep the raw width from
			// MainTextAttrs with no offset removed.
			float offsetWidth = 0f;

			if (state != TypeState.None)
			{
				offsetWidth = UsedSpaceForStyle(state);
				TNLog.I("offsetWidth = " + offsetWidth);

			}

			float width = 0;
			float height = 0;
			if (textItemAttrs.MainTextAttrs.Size != null)
			{
				width = textItemAttrs.MainTextAttrs.Size.Width;
				height = textItemAttrs.MainTextAttrs.Size.Height;
				TNLog.I("width = " + width + ", height = " + height);
			}

			switch(state)
			{
				case TypeState.WhiteSingleline03:
				case TypeState.WhiteSingleline04:
				case TypeState.WhiteSingleline05:
				{
					//Specially when type is WhiteSingleline05 and subText1 is null,
					//The main string can extend to the place where subText1's resource located.
					if ( ( state == TypeState.WhiteSingleline05 ) && (subText1 == null) )
					{
						// Example: width 800, offsetWidth 200 and mainSubTextGap 20 give 800 - 200
						// + 20 = 620, so the main text takes the sub text's area as well.
						float mainSubTextGap = 0;
						if (textItemAttrs.mainSubTextGap.HasValue)
						{
							mainSubTextGap = textItemAttrs.mainSubTextGap.Value;
						}

						width = width - offsetWidth + mainSubTextGap;
						TNLog.I("width = " + width + "type is WhiteSingleline05, subText1 is null, mainText will extend to the SubText1's space.");
					}
					else
					{
						// The ratio is taken first from mainTextOccupyRatio, then from
						// textAreaRatio, and is 1 when neither is set. Example: width 800,
						// offsetWidth 200 and ratio 0.6 give (800 - 200) * 0.6 = 360.
						float mainTextRatio = 1f;
						if ( mainTextOccupyRatio.HasValue )
						{
							mainTextRatio = mainTextOccupyRatio.Value;
						}
						else
						{
							if ( textItemAttrs.textAreaRatio.HasValue )
							{
								mainTextRatio = textItemAttrs.textAreaRatio.Value;
							}
						}
						width = ( width - offsetWidth ) * mainTextRatio;
						TNLog.I("width = " + width + ", ratio = " + mainTextRatio );

					}

					break;
				}

				case TypeState.WhiteSingleline01:
				case TypeState.WhiteSingleline01_Expand:
				case TypeState.WhiteSingleline02:
				case TypeState.WhiteSingleline02_Expand:
				case TypeState.WhiteSingleline06:
				case TypeState.WhiteMultiline01:
				case TypeState.WhiteMultiline01_Expand:
				case TypeState.WhiteMultiline02:
				case TypeState.WhiteMultiline03:
				{
					width = width - offsetWidth ;

					// Optional items add the check icon's space back onto the width. Example: 800
					// - 200 + 52 = 652, where 52 is returned by UsedSpaceForCheckIcon.
					if ( selectedType == SelectedTypes.Optional )
					{
						width = width + UsedSpaceForCheckIcon(state);
					}
					break;
				}
			}

			TNLog.I("result Size, width = " + width + ", height = " + height);

			// The view size is truncated to int, while mainTextWidth keeps the unrounded float
			// value.
			mainText.Size2D = new Size2D((int)width, (int)height);

			mainTextWidth = width;

		}

		/// <summary>
		/// Returns a non-zero width only for WhiteSingleline01_Expand, or WhiteMultiline01_Expand
		/// with a small main icon. The result is the check icon width plus siblingGap, each counted
		/// as 0 when unset. Example: check icon width 40 and siblingGap 12 give 52; any other state
		/// gives 0.
		/// </summary>
		private float UsedSpaceForCheckIcon( TypeState state )
		{
			float offsetWidth = 0;
			if (state == TypeState.WhiteSingleline01_Expand || ( ( state == TypeState.WhiteMultiline01_Expand ) && ( mainIconType == MainIconTypes.Small)) )
			{
				float checkIconWidth = 0;
				if ( textItemAttrs.CheckIconAttrs != null )
				{
					if (textItemAttrs.CheckIconAttrs.Size != null)
					{
						checkIconWidth = textItemAttrs.CheckIconAttrs.Size.Width;
					}
				}

				float siblingGap = 0;
				if (textItemAttrs.siblingGap.HasValue)
				{
					siblingGap = textItemAttrs.siblingGap.Value;
				}
				offsetWidth = checkIconWidth + siblingGap;
			}

			return offsetWidth;
		}

		#endregion
	}
}
