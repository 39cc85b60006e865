/*
 * Empty public class with only a parameterless constructor; it holds no state and no behavior.
 */
namespace Tizen.TV.Security.DrmDecrypt.emeCDM {
	public class CsapiCdmBase {
		public CsapiCdmBase() {
		}
	}

}
