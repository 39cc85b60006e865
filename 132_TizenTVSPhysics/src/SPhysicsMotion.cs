using System;
using Tizen.TV.Security;

namespace Tizen.TV.SPhysics
{
    /// <summary>
    /// This class offers methods to manipulate the SPhysics motion.
    /// </summary>
    public class SPhysicsMotion
    {
    	private void OnStop()
    	{
    		// Raised from the callback registered in StopEvent; subscribers receive this motion as
    		// sender and null, not EventArgs.Empty, as the args.
    		AnimationStopEventHandler?.Invoke(this, null);
    	}

        /// <summary>
        /// Validated copy of the construction attributes. Only the fields used by the animation
        /// type are copied, so the rest stay at their default of zero. Modify sends this copy, not
        /// the caller's struct.
        /// </summary>
        private SPhysicsAttribute m_attr;
		private const string Privilege = "http://tizen.org/privilege/internal/default/platform"; //private privilege
		private const string LogTag = "Tizen.TV.SPhysics";
		/// <summary>
		/// Kept in a field so the same delegate instance stays referenced for as long as it is
		/// registered with SPhysicsSingle.
		/// </summary>
		private SPhysicsSingle.StopEvent AnimationStopEventCB;
        private event EventHandler AnimationStopEventHandler;
        /// <summary>
        /// Stays -1 until Create succeeds. The constructor throws on a negative ID, so a
        /// constructed instance always holds a non-negative one.
        /// </summary>
        private int SPhysicsID = -1;

	/// <summary>
        /// Constructor that creates a new instance of the SPhysicsMotion class.<br/>
        /// This function creates animation by given animation attribute
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <remarks>
        /// Member of SPhysicsAttribute will be used according to AnimationType.<br/>
        ///<br/>
        ///-> AnimationType : Snap<br/>
        /// Member : From(X,Y), To(X,Y), Damping, Frequency<br/>
        ///<br/>
        /// -> AnimationType : Bounce<br/>
        /// Member : From(X,Y), To(X,Y), Damping, frequency, Force<br/>
        ///<br/>
        /// -> AnimationType : CurveElastic, CurveRepeat, Curve, SnapFocusIn, SnapFocusOut, SnapFocusOutS, SnapElasticS, BounceBack, BounceBackS, SnapMove, SnapRemove,<br/>
        ///                         SnapInOut, SnapAppear, SnapAppearS, BezierOut, BezierBasic, BezierBreathIn, BezierBreathOut, SnapUnfocusMove, Bezier, Linear<br/>
        /// Member : From(X,Y), To(X,Y), Duration<br/>
        /// </remarks>
        /// <param name="attr">The structure that defines all the attributes.</param>
        /// <exception cref="System.ArgumentException">Thrown when there is an argument which is out of range of the acceptable or InvalidArgument result for SPhysicsErrorCode enumeration <br/>
        /// Specifically, attr.AnimationType is user-defined value</exception>
        /// <example>
        /// This example demonstrates how to use this API to modify a SPhysicsMotion.
        /// <code>
        /// SPhysicsAttribute attr = new SPhysicsAttribute();
        /// attr.AnimationType = SPhysicsAnimationType.Snap;
        /// attr.FromX = 620;
        /// attr.FromY = 920;
        /// attr.ToX = 920;
        /// attr.ToY = 620;
        /// attr.Damping = 10;
        /// attr.Frequency = 2;
        /// newSPhysicsMotion = new SPhysicsMotion(attr);
        /// </code>
        /// </example>
		public SPhysicsMotion(SPhysicsAttribute attr)
		{
			// The privilege is checked before any argument validation, so an unprivileged caller
			// gets UnauthorizedAccessException even with bad attributes.
			if(!PrivilegeUtil.IsAccessAllowed(Privilege))
			{
				throw new UnauthorizedAccessException("Platform level signing is required!!!");
			}
			// This relies on the enum order, with Snap first and Linear last. It rejects integers
			// cast to the enum outside that span. A member added after Linear must move this
			// bound.
			if(attr.AnimationType < SPhysicsAnimationType.Snap || attr.AnimationType > SPhysicsAnimationType.Linear){
				throw new ArgumentException("SPhysicsAttribute.AnimationType is invalid!!!");
			}

			// The type and From/To apply to every type. The type-specific fields below are copied
			// only after their own checks pass.
			m_attr = new SPhysicsAttribute() {
                AnimationType = attr.AnimationType, FromX = attr.FromX, FromY = attr.FromY, ToX = attr.ToX, ToY = attr.ToY
            };
			if(attr.AnimationType == SPhysicsAnimationType.Snap){
				// Only negative values are rejected, so zero damping or frequency is accepted.
				if(attr.Damping < 0 || attr.Frequency < 0){
					throw new ArgumentException("SPhysicsAttribute.Damping or SPhysicsAttribute.Frequency can't be negative!!!");
				}
				m_attr.Damping = attr.Damping;
				m_attr.Frequency = attr.Frequency;
			}
			else if(attr.AnimationType == SPhysicsAnimationType.Bounce){
				if(attr.Damping < 0 || attr.Frequency < 0 || attr.Force < 0){
					throw new ArgumentException("SPhysicsAttribute.Damping or SPhysicsAttribute.Frequency or SPhysicsAttribute.Force can't be negative!!!");
				}
				m_attr.Damping = attr.Damping;
				m_attr.Frequency = attr.Frequency;
				m_attr.Force = attr.Force;
			}
			else if(attr.AnimationType >= SPhysicsAnimationType.CurveElastic && attr.AnimationType <= SPhysicsAnimationType.Linear)
				{
					// The range follows declaration order: every type declared from CurveElastic
					// through Linear. Zero duration is accepted.
					if(attr.Duration < 0){
						throw new ArgumentException("SPhysicsAttribute.Duration can't be negative!!!");
					}
					m_attr.Duration = attr.Duration;
				}
			if(attr.AnimationType == SPhysicsAnimationType.Bezier){
				if(attr.ControlPointX1 < 0 || attr.ControlPointY1 < 0 || attr.ControlPointX2 < 0 || attr.ControlPointY2 < 0)
				{
					throw new ArgumentException("SPhysicsAttribute.ControlPoints can't be negative!!!");
				}
				m_attr.ControlPointX1 = attr.ControlPointX1;
				m_attr.ControlPointY1 = attr.ControlPointY1;
				m_attr.ControlPointX2 = attr.ControlPointX2;
				m_attr.ControlPointY2 = attr.ControlPointY2;

			}
			// Create receives the caller's attr, not m_attr, so fields no branch copies, such as
			// SleepThreshold or AdjustingRatio, still reach creation.
			this.SPhysicsID = SPhysicsSingle.Create(attr);
			if(this.SPhysicsID<0)
				throw new ArgumentException("SPhysicsSingle Create() failed");

		}
        /// <summary>
        /// Modifies animation by given animation attribute
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <remarks>
        /// Member of SPhysicsAttribute will be used according to AnimationType.<br/>
        /// After the modification, the motion start point is set to the current position.<br/>
        /// The speed between the start point and the end point is adjusted according to the duration time.<br/>
        ///<br/>
        /// Need to take care using of the function.<br/>
        /// The current position can be out of the range of the original motion. e.g. when you jump.<br/>
        /// Also, you have to modify motion, if the direction is changed on the way. e.g. toX is decreased, but new toX is increased.<br/>
        ///<br/>
        /// -> AnimationType : Snap<br/>
        /// Member : From(X,Y), To(X,Y), Damping, Frequency<br/>
        ///<br/>
        /// -> AnimationType : Bounce<br/>
        /// Member : From(X,Y), To(X,Y), Damping, Frequency, Force<br/>
        ///<br/>
        /// -> AnimationType : CurveElastic, CurveRepeat, Curve, SnapFocusIn, SnapFocusOut, SnapFocusOutS, SnapElasticS, BounceBack, BounceBackS, SnapMove, SnapRemove,<br/>
        ///                         SnapInOut, SnapAppear, SnapAppearS, BezierOut, BezierBasic, BezierBreathIn, BezierBreathOut, SnapUnfocusMove, Bezier, Linear<br/>
        /// Member : From(X,Y), To(X,Y), Duration<br/>
        /// </remarks>
        /// <param name = "attr" > The structure that defines all the attributes </param>
        /// <return >Returns Valid error code<br/>
        /// The results of 0(NoError), 1(InvalidArgument)<br/>
        /// Specifically, the return value are defined by SPhysicsErrorCode enumgerator. </return>
        /// <example>
        /// This example demonstrates how to use this API to modify a SPhysicsMotion.
        /// <code>
        /// SPhysicsAttribute attr = new SPhysicsAttribute();
        /// attr.AnimationType = SPhysicsAnimationType.Snap;
        /// attr.FromX = 620;
        /// attr.FromY = 920;
        /// attr.ToX = 920;
        /// attr.ToY = 620;
        /// attr.Damping = 10;
        /// attr.Frequency = 2;
        /// newSPhysicsMotion.Modify(attr);
        /// </code>
        /// </example>
		public SPhysicsErrorCode Modify(SPhysicsAttribute attr)
		{
			// The animation type is fixed for the life of the motion. Changing it needs a new
			// SPhysicsMotion.
			if(m_attr.AnimationType != attr.AnimationType){
				Log.Error(LogTag, "SPhysicsAttribute.AnimationType can't be modified!!!\n");
				return SPhysicsErrorCode.InvalidArgument;
			}

			// Branch selection uses the stored type, which the check above has proven equal to
			// attr's type.
			if(m_attr.AnimationType == SPhysicsAnimationType.Snap){
				if(attr.Damping < 0 || attr.Frequency < 0){
					Log.Error(LogTag, "SPhysicsAttribute.Damping or SPhysicsAttribute.Frequency can't be negative!!!\n");
					return SPhysicsErrorCode.InvalidArgument;
				}
				// m_attr is updated field by field only after the group's check passes, so a
				// rejected group's fields keep their stored values.
				m_attr.Damping = attr.Damping;
				m_attr.Frequency = attr.Frequency;
			}
			else if(m_attr.AnimationType == SPhysicsAnimationType.Bounce){
				if(attr.Damping < 0 || attr.Frequency < 0 || attr.Force < 0){
					Log.Error(LogTag, "SPhysicsAttribute.Damping or SPhysicsAttribute.Frequency or SPhysicsAttribute.Force can't be negative!!!\n");
					return SPhysicsErrorCode.InvalidArgument;
				}
				m_attr.Damping = attr.Damping;
				m_attr.Frequency = attr.Frequency;
				m_attr.Force = attr.Force;
			}
			else if(m_attr.AnimationType >= SPhysicsAnimationType.CurveElastic && m_attr.AnimationType <= SPhysicsAnimationType.Linear)
			{
				if(attr.Duration < 0){
					Log.Error(LogTag, "SPhysicsAttribute.Duration can't be negative!!!\n");
					return SPhysicsErrorCode.InvalidArgument;
				}
				// Only Duration is taken from attr here. From/To in m_attr keep the values given
				// at construction, because Modify never copies them.
				m_attr.Duration = attr.Duration;
			}
			if(attr.AnimationType == SPhysicsAnimationType.Bezier){
				if(attr.ControlPointX1 < 0 || attr.ControlPointY1 < 0 || attr.ControlPointX2 < 0 || attr.ControlPointY2 < 0)
				{
					throw new ArgumentException("SPhysicsAttribute.ControlPoints can't be negative!!!");
				}
				m_attr.ControlPointX1 = attr.ControlPointX1;
				m_attr.ControlPointY1 = attr.ControlPointY1;
				m_attr.ControlPointX2 = attr.ControlPointX2;
				m_attr.ControlPointY2 = attr.ControlPointY2;
			}
			// The accumulated m_attr is sent, so fields set at construction and not covered by
			// this type's branch are resent unchanged.
			SPhysicsSingle.Modify(SPhysicsID,m_attr);
			// NoError is returned once validation passes. The result of SPhysicsSingle.Modify is
			// not read.
			return SPhysicsErrorCode.NoError;
		}

        /// <summary>
        /// Deletes a single motion. It allows you to separate the memory allocated for SPhysicsMotion instance.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return >Returns Valid error code<br/>
        /// The results of 0(NoError)<br/>
        /// Specifically, the return value are defined by SPhysicsErrorCode enumgerator.</return>
        /// <example>
        /// This example demonstrates how to use this API to delete a SPhysicsMotion.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Delete();
        /// </code>
        /// </example>
		public SPhysicsErrorCode Delete()
		{
			SPhysicsSingle.Delete(SPhysicsID);
			return SPhysicsErrorCode.NoError;
		}
        /// <summary>
        /// Plays a single motion.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return >Returns Valid error code<br/>
        /// The results of 0(NoError)<br/>
        /// Specifically, the return value are defined by SPhysicsErrorCode enumgerator.</return>
        /// <example>
        /// This example demonstrates how to use this API to play a motion.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// </code>
        /// </example>
		public SPhysicsErrorCode Play()
		{
			SPhysicsSingle.Play(SPhysicsID);
			return SPhysicsErrorCode.NoError;
		}
        /// <summary>
        /// Temporary stop a single motion currently playing.<br/>
        /// You can resume the single motion by calling Play() function.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return >Returns Valid error code<br/>
        /// The results of 0(NoError)<br/>
        /// Specifically, the return value are defined by SPhysicsErrorCode enumgerator.</return>
        /// <example>
        /// This example demonstrates how to use this API to pause a motion.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// newSPhysicsMotion.Pause();
        /// </code>
        /// </example>
		public SPhysicsErrorCode Pause()
		{
			SPhysicsSingle.Pause(SPhysicsID);
			return SPhysicsErrorCode.NoError;
		}
        /// <summary>
        /// Totally stop a single motion.<br/>
        /// You can't resume the single motion by calling Play() function.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return >Returns Valid error code<br/>
        /// The results of 0(NoError)<br/>
        /// Specifically, the return value are defined by SPhysicsErrorCode enumgerator.</return>
        /// <example>
        /// This example demonstrates how to use this API to stop a motion.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// newSPhysicsMotion.Stop();
        /// </code>
        /// </example>
		public SPhysicsErrorCode Stop()
		{
			SPhysicsSingle.Stop(SPhysicsID);
			return SPhysicsErrorCode.NoError;
		}
		/// <summary>
		/// Advances the motion by delta. Negative values are rejected without calling
		/// SPhysicsSingle, and zero is passed through.
		/// </summary>
		public SPhysicsErrorCode Update(float delta)
		{
			if(delta < 0){
				return SPhysicsErrorCode.InvalidArgument;
			}
			SPhysicsSingle.Update(SPhysicsID, delta);
			return SPhysicsErrorCode.NoError;
		}
        /// <summary>
        /// Returns current FromX value.<br/>
        /// The initial value is attr.FromX.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return>Returns FromX value. The results of x</return>
        /// <example>
        /// This example demonstrates how to use this API to get current FromX value.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// float FromX = newSPhysicsMotion.GetX();
        /// log.Info("Tag","FromX = " + FromX.ToString());
        /// </code>
        /// </example>
		public float GetX()
		{
			return SPhysicsSingle.GetX(SPhysicsID);
		}
        /// <summary>
        /// Returns current FromY value .<br/>
        /// The initial value is attr.FromY.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return>Returns FromY value. The results of y</return>
        /// <example>
        /// This example demonstrates how to use this API to get current FromY value.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// float FromY = newSPhysicsMotion.GetY();
        /// log.Info("Tag","FromY = " + FromY.ToString());
        /// </code>
        /// </example>
		public float GetY()
		{
			return SPhysicsSingle.GetY(SPhysicsID);
		}
        /// <summary>
        /// Returns current FromX value(converted to integer).<br/>
        /// The initial value is attr.FromX.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return>Returns FromX value. The results of x</return>
        /// <example>
        /// This example demonstrates how to use this API to get current FromX value.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// int FromX = newSPhysicsMotion.GetXi();
        /// log.Info("Tag","FromX = " + FromX.ToString());
        /// </code>
        /// </example>
		public int GetXi()
		{
			// The integer conversion is done by SPhysicsSingle.GetXi, not here.
			return SPhysicsSingle.GetXi(SPhysicsID);
		}
        /// <summary>
        /// Returns current FromY value(converted to integer).<br/>
        /// The initial value is attr.FromY.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return>Returns FromY value. The results of y</return>
        /// <example>
        /// This example demonstrates how to use this API to get current FromY value.
        /// <code>
        /// newSPhysicsMotion.Create(attr);
        /// newSPhysicsMotion.Play();
        /// int FromY = newSPhysicsMotion.GetYi();
        /// log.Info("Tag","FromY = " + FromY.ToString());
        /// </code>
        /// </example>
		public int GetYi()
		{
			return SPhysicsSingle.GetYi(SPhysicsID);
		}
	/// <summary>
        /// The Stop event is called when the motion finishes.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <example>
        /// This example demonstrates how to use this API to register stopEvent method.
        /// <code>
        /// newSPhysicsMotion.StopEvent += new EventHandler(this.OnStop);
        /// 
        /// void OnStop(object sender, EventArgs e)
        /// {
        /// }
        /// </code>
        /// </example>
		public event EventHandler StopEvent {
			add {
				// Only the first subscriber registers the callback with SPhysicsSingle. Later
				// subscribers are just added to the private event.
				if(this.AnimationStopEventHandler == null){
					// A new delegate is created on each first subscription after a full
					// unsubscribe. The field keeps the one currently registered.
					this.AnimationStopEventCB = new SPhysicsSingle.StopEvent(this.OnStop);
					SPhysicsSingle.RegisterStopEvent(SPhysicsID,this.AnimationStopEventCB);
				}
				this.AnimationStopEventHandler += value;
			}
			remove {
				// Removing a handler that was never added leaves the event unchanged. The null
				// check below then decides whether to unregister.
				this.AnimationStopEventHandler -= value;
				if(this.AnimationStopEventHandler == null){
					// When the last subscriber leaves, passing null unregisters the callback. A
					// later add registers it again.
					SPhysicsSingle.RegisterStopEvent(SPhysicsID,null);
				}
			}
		}
    }
}
