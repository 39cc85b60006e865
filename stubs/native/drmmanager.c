/* Stand-in for the TV's DRM manager library (libdrmmanager.so.0): holds no DRM sessions, so
 * releasing the manager has nothing to free. */

void DMGRReleaseDRMManager(void)
{
}
