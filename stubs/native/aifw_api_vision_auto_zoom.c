/* Stand-in for the TV's AI auto zoom library (libaifw_api_vision_auto_zoom.so): this machine has
 * no AI framework, so the feature answers "not supported" (AifwApiResult.Fail, 0). */

int auto_zoom_is_supported(void)
{
    return 0;
}
