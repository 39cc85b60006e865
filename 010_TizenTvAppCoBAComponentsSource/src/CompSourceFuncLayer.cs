/*
 * Defines a function-layer component of type UHDBD, BD, HTS or STB, with the type parsed from its
 * instance ID. Its control lists child items through CompSourceFuncLayerList. Its element's title
 * falls back to DefaultTitle, which is non-empty only for UHDBD.
 */
using Tizen.TV.Service.CoBA.Common;
using System;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Source
{
	/// <summary>
	/// BD/UHDBD/HTS/STB Source 선택 UI
	/// </summary>
	public class CompSourceFuncLayer : Component
	{
		public static readonly string CLASS_ID = "s/source.func_layer";

		public enum Type
		{
			Unknown = -1,

			UHDBD = 0,
			BD,
			HTS,
			STB,
		}


		public static Type FunctionLayerType(string instanceID)
		{
			try
			{
				// Parsing ignores case, so "uhdbd" gives UHDBD, and Enum.Parse also accepts
				// numeric strings, so "1" gives BD. Any other name throws, and the exception is
				// logged and mapped to Unknown.
				return (Type)Enum.Parse(typeof(Type), instanceID, true);
			}
			catch (Exception e)
			{
				FSLogger.Error(e);
				return Type.Unknown;
			}
		}

		/// <summary>
		/// Only the four app-layer locations map to a type; every other location gives Unknown.
		/// </summary>
		public static Type ConvertSourceLocationToFunctionLayerType(Globals.SourceLocation location)
		{
			switch (location)
			{
				case Globals.SourceLocation.AppLayerForUHDBD:
					return Type.UHDBD;				
				case Globals.SourceLocation.AppLayerForBD:
					return Type.BD;
				case Globals.SourceLocation.AppLayerForHTS:
					return Type.HTS;
				case Globals.SourceLocation.AppLayerForSTB:
					return Type.STB;
				default:
					return Type.Unknown;
			}
		}

		public CompSourceFuncLayer(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
		{
			this.Elements = new Element[] { new CompSourceFuncLayerElement(this) };

			this.CurrentElement = this.Elements[0];

			// The control takes its children from CompSourceFuncLayerList, which reads this
			// component's InstanceID and its parent.
			m_control = new ComponentControl(this, new CompSourceFuncLayerList(this));
		}
			
		public static Component Alloc(Component parent, string instanceId)
		{
			return new CompSourceFuncLayer(parent, instanceId);
		}

		public string Title()
		{
			CompSourceFuncLayerElement element = this.CurrentElement as CompSourceFuncLayerElement;
			return element?.title;
		}

		public string DefaultTitle()
		{
			Type type = FunctionLayerType(this.InstanceID);
			switch (type)
			{
				case Type.UHDBD:
					return "Ultra HD Blu-ray Menu";
				case Type.BD:
					return "";
				case Type.HTS:
					return "";
				case Type.STB:
					return "";
				default:
					return "";
			}
		}
	}
}
