using UnityEngine;

public static class AspectRatio {

	/// <summary>
	/// The screen's ratio reduced by the greatest common divisor: 1024x768 gives 4:3.
	/// </summary>
	public static Vector2 GetAspectRatio(int width, int height){
		int a = width, b = height;
		while(b != 0){
			int r = a % b;
			a = b;
			b = r;
		}
		return new Vector2(width / a, height / a);
	}
}
