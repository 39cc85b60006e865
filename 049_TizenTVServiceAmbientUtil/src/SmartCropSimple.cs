/*
 * An extension method that loads an image into an ImageView and asks PhotoAnalysis for a crop
 * rectangle sized to the view. It then converts that pixel rectangle into fractions of the image's
 * natural size and sets them as the view's PixelArea.
 */
using Tizen.NUI.BaseComponents;
using Tizen.TV.System;
using Tizen.TV.Service.PhotoAnalysis;

namespace Tizen.TV.Service.Ambient.Util
{
	public static class SmartCropSimple
	{
		public static void SmartCrop(this ImageView iv, string url)
		{
			// Synchronous loading is set before ResourceUrl so that the natural size read below
			// belongs to this image.
			iv.SynchronosLoading = true;
			iv.ResourceUrl = url;

			// calculate image
			int naturalHeight = iv.NaturalSize2D.Height;
			int naturalWidth = iv.NaturalSize2D.Width;
			int viewHeight = iv.Size2D.Height;
			int viewWidth = iv.Size2D.Width;
			Log.Error(DEFINE.COMMON.LOG_TAG, "url:" + url + " H:"+ viewHeight + " W:" + viewWidth + " nH:" + naturalHeight + " nW:" + naturalWidth);

			string[] photoList = { url };
			PhotoRect[] photoRect = { new PhotoRect { Height = viewHeight, Width = viewWidth, Sx = 0, Sy = 0 } };
			TypeResultInfo result = default(TypeResultInfo);
			PhotoAnalysis.PhotoAnalysis.Init();
			// A single photo and a single rectangle are passed, so the results are read at index
			// 0.
			PhotoAnalysis.PhotoAnalysis.Run(photoList, photoRect, ref result, 1);
			Log.Error(DEFINE.COMMON.LOG_TAG, "x : " + result.Sx[0] + " y : "+ result.Sy[0] + " h : " + result.Height[0] + " w : " + result.Width[0]);

			// An Sx of 480 on a natural width of 1920 gives x = 0.25.
			float x = result.Sx[0] * 1.0f / iv.NaturalSize2D.Width;
			float y = result.Sy[0] * 1.0f / iv.NaturalSize2D.Height;
			float w = result.Width[0] * 1.0f / iv.NaturalSize2D.Width;
			float h = result.Height[0] * 1.0f / iv.NaturalSize2D.Height;

			iv.PixelArea = new Tizen.NUI.RelativeVector4(x, y, w, h);
		}
	}
}
