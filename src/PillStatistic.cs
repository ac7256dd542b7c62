/*
 * Applies a temporary stat boost and head enlargement to the character held by
 * CharParameters.inst. PillActivation stores the factor, raises four maximum stats, can enable
 * flying and starts a head tween. EndPillActive undoes these, and OnDestroy calls it, so
 * destroying the object also removes the boost.
 */
using UnityEngine;
using System.Collections;

public class PillStatistic : MonoBehaviour {

	private GameObject _characterHead;

	[SerializeField]
	private float _scaleFactor = 2f;

	[SerializeField]
	private float _headScaleTime = 1f;

	private float _changeFactor;
	private bool _pillActive;
	
	// Use this for initialization
	void Start () {
		// The 0.1 second wait in the tween coroutines means the head is only scaled after Start
		// has cached this bone, even when activation directly follows Instantiate.
		_characterHead = CharParameters.inst.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.Head).gameObject;
	}

	public void PillActivation(bool flyingHero, float changeFactor){
		_changeFactor = changeFactor;
		_pillActive = true;

		// Each stat rises by a tenth of the factor, so a factor of 2 adds 0.2 to each.
		CharParameters.inst.Max_health += _changeFactor / 10f;
		CharParameters.inst.Max_speed += _changeFactor / 10f;
		CharParameters.inst.Max_stamina += _changeFactor / 10f;
		CharParameters.inst.Max_strangth += _changeFactor / 10f;
		
		if (flyingHero) {
			CharParameters.inst.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter> ().canFly = true;
		}
		
		StartCoroutine(EnlargeHead());
	}
	
	/// <summary>
	/// Subtracts the stored factor once, so it only balances a PillActivation call made on this same
	/// instance.
	/// </summary>
	public void EndPillActive(){
		// The flag makes the reversal run at most once, whether from the timer or from OnDestroy.
		if (!_pillActive) return;
		_pillActive = false;
		CharParameters.inst.Max_health -= _changeFactor / 10f;
		CharParameters.inst.Max_speed -= _changeFactor / 10f;
		CharParameters.inst.Max_stamina -= _changeFactor / 10f;
		CharParameters.inst.Max_strangth -= _changeFactor / 10f;
		
		// Flying is reset and the head restored only when the character has a ThirdPersonCharacter
		// component.
		if (CharParameters.inst.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter> () != null) {
			CharParameters.inst.GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>().canFly = false;
			
			StartCoroutine(NormalizeHead());
		}
	}
	
	private IEnumerator EnlargeHead(){
		yield return new WaitForSeconds(0.1f);
		LeanTween.scale(_characterHead, new Vector3(_scaleFactor, _scaleFactor, _scaleFactor), _headScaleTime);
		yield return null;
	}
	
	private IEnumerator NormalizeHead(){
		yield return new WaitForSeconds(0.1f);
		LeanTween.scale(_characterHead, new Vector3(1f, 1f, 1f), _headScaleTime);
		yield return null;
	}
	
	private void OnDestroy(){
		EndPillActive();
	}
}
