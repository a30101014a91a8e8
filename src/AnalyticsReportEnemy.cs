/*
 * Holds an inspector-set name that GetNameToReportAnalytics returns unchanged.
 */
using UnityEngine;

public class AnalyticsReportEnemy : MonoBehaviour
{
	public string analyticsReportName;

	public string GetNameToReportAnalytics()
	{
		return analyticsReportName;
	}
}
