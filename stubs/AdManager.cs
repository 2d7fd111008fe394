// Stand-in for the ad, in-app purchase and score-reporting service. It always answers unpaid;
// only a test sets isPaid itself. A reported score is printed.
using UnityEngine;

public class AdManager
{
	public enum IsPaid { No, Yes }

	public static AdManager instance = new AdManager();

	public IsPaid isPaid = IsPaid.No;

	public void ReportData(int score)
	{
		Debug.Log("Score reported: " + score);
	}
}
