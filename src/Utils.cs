/*
 * Maps positions from an 800×480 reference layout onto the current screen size; percX and percY
 * use the same formula as getX and getY.
 */
using UnityEngine;

public class Utils 
{
	public static float getX(float valX){
		// 400 on a 1600-wide screen is 50 percent, which gives 800.
		float percent = valX/800*100;
		return percent/100*Screen.width;
	}
	
	public static float getY(float valY){
		float percent = valY/480*100;
		return percent/100*Screen.height;
	}

	public bool isBackKeyPressed(){
		return Input.GetKeyDown(KeyCode.Escape);
	}
	public static float percX(float valX){
		float percent = valX/800*100;
		return percent/100*Screen.width;
	}
	
	public static float percY(float valY){
		float percent = valY/480*100;
		return percent/100*Screen.height;
	}
}
