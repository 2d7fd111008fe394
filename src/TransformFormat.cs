/*
 * Detects the screen's aspect ratio on each enable, publishes it as an "x:y" string in
 * ScreenResolution, and resizes the prize panel and help window for 4:3 and 3:4 screens.
 */
using UnityEngine;

public class TransformFormat : MonoBehaviour    //класс для настройки всех элементов под совремменные разрешения трубок
{
    public static string ScreenResolution = string.Empty;
    public UIPanel PrizePanel;
    public Transform PrizeHelpWindow;

    void OnEnable()    //автоопределение разрешения
	{
		Vector2 aspectRatio = AspectRatio.GetAspectRatio(Screen.width, Screen.height);
		
        ScreenResolution = string.Empty + aspectRatio.x + ":" + aspectRatio.y;

        // Other ratios leave the panel and window at their editor values.
        switch (ScreenResolution)
        {
            case "4:3":
                PrizePanel.SetRect(0, -19.3f, 754.7f, 549.4f);
                PrizeHelpWindow.localScale = new Vector3(0.580070519f, 2.169264f, 1f);      
                break;
            case "3:4":
                PrizePanel.SetRect(0, -19.3f, 754.7f, 549.4f);
                PrizeHelpWindow.localScale = new Vector3(0.580070519f, 2.169264f, 1f);
                break;
        } 
        
    }

}
