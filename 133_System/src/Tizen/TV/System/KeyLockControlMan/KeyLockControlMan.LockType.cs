namespace Tizen.TV.System.KeyLockControlMan
{
  /// <summary>
  /// Key Lock LockTypes to enable keylocks during low battery.
  /// </summary>
  /// <since_tizen> 3 </since_tizen>
  public enum KeyLockType_k
  {
    /// <summary>
    /// Each lock type has an explicit number, so reordering members leaves values unchanged. Any
    /// new type must take an unused number.
    /// </summary>
    KEY_LOCK_TYPE_SAFETY_W_POWER_KEY = 0,
    KEY_LOCK_TYPE_SAFETY_WO_POWER_KEY = 1,
    KEY_LOCK_TYPE_RC = 2,
    KEY_LOCK_TYPE_PANEL = 3,
    KEY_LOCK_TYPE_PANEL_WO_POWER_KEY = 4,
    KEY_LOCK_TYPE_PANEL_MENU_SRC_KEY = 5,
  };
}
