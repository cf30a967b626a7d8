/*
 * Per-row view data for a quest list entry: its list position plus references to the texts and
 * icons the row displays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace openUp
{
public class ItemBaseData_Quest : MonoBehaviour
{
	public int listIndex = 0;

	public Text visitorsText;

	public Text timeText;

	public Text rewardText;
	public Text spRewardText;

	public Image wellSellIcon_01;
	public Image wellSellIcon_02;
	public Image wellSellIcon_03;
	public Image wellSellIcon_04;
	public Image wellSellIcon_05;
}
}
