/*
 * End-of-round screen. ShowOverPanel fills the result labels from an OverArgs, enables Next only
 * on a win and shows the panel. It also opens the rate prompt while SetProxy.ShowRateNum is below
 * 2, adding one each time. Replay and Next reload the scene named by the current map's Id, and
 * Menu loads build index 0. Each of these three first stops this panel's coroutines.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OverPanel : PanelBase<OverPanel> {
	
	#region UIReference

	public Button btnReplay;
	public Button btnMenu;
	public Button btnNext;
	public Button btnClose;
	public Button btnRate;
	public Button btnGame1;
	public Button btnGame2;
	public Text txtTitle;
	public Text txtKilled;
	public Text txtKilledCoins;
	public Text txtHeadShoots;
	public Text txtHeadShootsCoins;
	public Text txtTime;
	public Text txtReward;
	public Image imgRate;

	#endregion

	public override void Awake()
	{
		base.Awake();
		RegisterBtn(btnReplay,OnBtnReplayClick);
		RegisterBtn(btnMenu, OnBtnMenuClick);
		RegisterBtn(btnNext, OnBtnNextClick);
		RegisterBtn(btnGame1, OnBtnGameClick,1);
		RegisterBtn(btnGame2, OnBtnGameClick,2);
		RegisterBtn(btnRate,OnBtnRateClick);
		RegisterBtn(btnClose, OnBtnCloseClick);
	}

	private void OnBtnReplayClick()
	{
		StopAllCoroutines();
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		SceneManager.LoadScene(MapProxy.Instance.currentMap.Id.ToString());
	}

	private void OnBtnMenuClick()
	{
		StopAllCoroutines();
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		SceneManager.LoadScene(0);
	}

	private void OnBtnNextClick()
	{
		StopAllCoroutines();
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
		Debug.Log("todo");
		SceneManager.LoadScene(MapProxy.Instance.currentMap.Id.ToString());
	}

	private void OnBtnGameClick(int id)
	{
		switch (id)
		{
			case 1:
				GameManager.OpenDownload("com.call.sniper.mountain.shoot.bridalin");
				break;
			case 2:
				GameManager.OpenDownload("com.call.sniper.mountain.shoot.bridalin");
				break;
		}
	}

	private void OnBtnCloseClick()
	{
		// Close hides only the rate prompt; the result panel stays up.
		imgRate.gameObject.SetActive(false);
		AudioSourceManager.Instance.PlayButtonSound(Other.buttonClick);
	}

	private void OnBtnRateClick()
	{
		GameManager.RateGame();
	}

	public void ShowOverPanel(OverArgs oa)
	{
		AudioSourceManager.Instance.PlayGameSound(Other.GameOver);
		txtTitle.text = oa.isWin ? "YOU WIN" : "YOU LOSE";
		btnNext.interactable = oa.isWin;
		txtKilled.text = oa.killedNum.ToString();
		txtKilledCoins.text = oa.killedCoins.ToString();
		txtHeadShoots.text = oa.headShootNum.ToString();
		txtHeadShootsCoins.text = oa.headShootCoins.ToString();
		txtTime.text = oa.time.ToString();
		txtReward.text = oa.RewardCoins.ToString();
		Show();
		// The counter rises each time the prompt is shown, so starting from 0 it appears on two
		// rounds and then no more.
		if (SetProxy.Instance.ShowRateNum < 2)
		{
			imgRate.gameObject.SetActive(true);
			SetProxy.Instance.ShowRateNum += 1;
		}
	}
}
