/// <summary>
/// The main menu's joining and daily rewards, the special offer panel and the free spin badge.
/// </summary>
public class Rewards : dailyRewardEndless
{
}
