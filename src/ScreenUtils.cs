using UnityEngine;

public class ScreenUtils
{
	public const int EthalonWidth = 1280;
	public const int EthalonHeight = 800;

	public static float ScaleRatio()
	{
		// Uses summed sides: 1920x1080 gives 3000/2080 ≈ 1.44.
		return (Screen.height + Screen.width)/(float)(EthalonHeight + EthalonWidth);
	}

	public static float DpxRatio() {	// dpx = density independed pixel = dpi ratio
		// Screen.dpi is 0 when unknown. At 320 dpi this returns 2.
		if (Screen.dpi == 0) {
			return 1;
		}
		return Screen.dpi/160f;
	}
}

// Canvas Scaler - Constant Pixel Size;
// 1px = 1 screen point
