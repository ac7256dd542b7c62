/*
 * Handles buying, storing and using pills, keeping the count in PlayerPrefs under "PillsNumbers".
 * UsePill spends a pill, instantiates the prefab, activates its PillStatistic and starts a
 * countdown from _timerMax. Update counts down each frame and, at zero, ends the effect on that
 * same instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PillsController : MonoBehaviour {

	[SerializeField]
	private float _timerMax = 60f;
	[SerializeField]
	private float _timerCurrent;
	[SerializeField]
	private int _pillsCost = 200;
	[SerializeField]
	private float _changeFartor = 2f;

	[SerializeField]
	private Text _timerUI;

	[SerializeField]
	private Text _pillsControllerInfo;

	[SerializeField]
	private bool _pillsTakeFlying;

	[SerializeField]
	private GameObject _pillsText;

	[SerializeField]
	private GameObject _pillsPrefab;

	private bool _pillActive;

	[SerializeField]
	private int _pillsNumbers;

	[SerializeField]
	private GameObject _pillsTradeTrigger;
	[SerializeField]
	private GameObject _pillsTradeTriggerMark;

	/// <summary>
	/// Set in Awake, so it points to the controller whose Awake ran last.
	/// </summary>
	public static PillsController Instance;

	private GameObject _currentPills;
	
	private void Awake(){
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		CheckPillsTraider();
	}

	public void CheckPillsTraider(){
		// A missing key reads as 0, so the trader and its minimap mark stay hidden until the
		// stored flag is at least 1.
		if (PlayerPrefs.GetInt ("PillsTraiderEnabled") >= 1 && _pillsTradeTrigger != null) {
			_pillsTradeTrigger.SetActive(true);
			_pillsTradeTriggerMark.SetActive(true);
			
			_pillsTradeTriggerMark.GetComponent<MiniMapMark>().target = _pillsTradeTrigger.transform;
		} else if(_pillsTradeTrigger == null){
			Debug.Log("Pills Trade Trigger link null!");
		}

		_pillsNumbers = PlayerPrefs.GetInt ("PillsNumbers");
		
		// A missing or negative stored count becomes 0 and is written back.
		if (_pillsNumbers <= 0) {
			_pillsNumbers = 0;
			PlayerPrefs.SetInt ("PillsNumbers", _pillsNumbers);
		}

		if (_pillsText != null) {
			_pillsText.GetComponent<PillsInventoryButton>().ChangePillsNumber(_pillsNumbers);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_pillActive && _timerCurrent > 0f) {
			if(_timerUI != null){
				_timerUI.gameObject.SetActive(true);
			}

			_timerCurrent -= Time.deltaTime;

			// The cast truncates, so 12.7 seconds left shows as 12.
			if(_timerUI != null) _timerUI.text = string.Empty + (int)_timerCurrent;

		} else if(_pillActive){
			// The effect is ended on the instance that was activated, since its stored factor is
			// what must be subtracted.
			_currentPills.GetComponent<PillStatistic>().EndPillActive();
			if(_timerUI != null){
				_timerUI.gameObject.SetActive(false);
			}
			_pillActive = false;
		}
	}

	public void BuyPill(){
		// Without enough gold, a localized message shows for 5 seconds instead.
		if (AchievementsManager.CurrentGold >= _pillsCost) {
			AchievementsManager.RemoveGold(_pillsCost);
			_pillsNumbers += 1;
			PlayerPrefs.SetInt ("PillsNumbers", _pillsNumbers);
			
			if (_pillsText != null) {
				_pillsText.GetComponent<PillsInventoryButton>().ChangePillsNumber(_pillsNumbers);
			}
		} else {
			StartCoroutine(NoGoldInfo());
		}
	}

	private IEnumerator NoGoldInfo(){
		_pillsControllerInfo.gameObject.SetActive (true);
		_pillsControllerInfo.text = XLocalization.Get ("idNoMoney");
		yield return new WaitForSeconds (5f);
		_pillsControllerInfo.gameObject.SetActive (false);
		yield return null;
	}

	public void UsePill(){
		// Only one pill can be active, so effects never stack.
		if (_pillsNumbers > 0 && !_pillActive) {
			_pillsNumbers -=1;
			
			if (_pillsText != null) {
				_pillsText.GetComponent<PillsInventoryButton>().ChangePillsNumber(_pillsNumbers);
			}

			PlayerPrefs.SetInt ("PillsNumbers", _pillsNumbers);

			// Destroying an older instance runs its OnDestroy, which does nothing if the timer
			// already ended it.
			if (_currentPills != null) Destroy(_currentPills);
			_currentPills = Instantiate(_pillsPrefab);
			_currentPills.GetComponent<PillStatistic>().PillActivation(_pillsTakeFlying, _changeFartor);
			// With the default _timerMax, the effect lasts 60 seconds.
			_timerCurrent = _timerMax;
			
			_pillActive = true;
		}
	}


}
