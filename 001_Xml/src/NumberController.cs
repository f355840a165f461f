/*
 * Animates a slot-machine style counter of up to eight digits, with one column per numberParents
 * entry stepping 50 units per digit. SetTargetNumber hides all digit objects, splits the value
 * into eachBitNums with leading zeros and starts a coroutine. The coroutine skips leading zeros,
 * sets every column from the first non-zero one spinning, then settles the columns left to right,
 * one intervalTime apart. When the flagged last column settles and this counter is SuccessPanel's
 * score panel, SuccessPanel is told to show its account data. The column tweens run on unscaled
 * time, so they keep moving while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class NumberController : MonoBehaviour {
	
	private int targetNumber;

	public int[] eachBitNums = new int[8];

	public GameObject[] numberObjs;

	public Transform[] numberParents;

	private float originPosY;

	public float intervalTime = 0.2f;

	public GameObject numberPanel;

	private bool isFinalState;

	void Awake()
	{
		originPosY = numberParents [0].transform.localPosition.y;
	}

	private void SetInit()
	{
		for (int i = 0; i < numberObjs.Length; i++) {
			GameHelper.SetActiveSafely (numberObjs[i],false);
		}
	}

	void OnDisable ()
	{
		for (int i = 0; i < numberParents.Length; i++) {
			if ( numberParents[i].gameObject.activeSelf ) {
				numberParents[i].DOKill ();
			}
		}
	}

	public void SetTargetNumber(int target)
	{
		SetInit ();
		targetNumber = target;
		SetAnalysisNumber (targetNumber);
	}

	public void SetAlwaysSlideNumber(Transform numberparent)
	{	
		int randomDigit = Random.Range (0,10);
		// Starts at a random digit offset and loops to 450 minus that offset, so the columns spin
		// out of step. For example, digit 3 runs from origin+150 to origin+300.
		numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x,originPosY + randomDigit * 50,numberparent.transform.localPosition.z);
		numberparent.DOLocalMoveY (originPosY + 450 - randomDigit * 50, intervalTime).SetUpdate (true).SetLoops (-1,LoopType.Restart);
	}

	public void SetSlideNumber(Transform numberparent,int bitnumber)
	{
		numberparent.DOKill ();
		numberparent.transform.localPosition = new Vector3 (numberparent.transform.localPosition.x,originPosY,numberparent.transform.localPosition.z);
		// DOKill first stops the endless spin. Then comes one full sweep to +450, a jump back to
		// the origin and a move to the digit's offset; for example, digit 7 stops at origin+350.
		numberparent.DOLocalMoveY (originPosY + 450, intervalTime).SetUpdate (true).OnComplete (() => {
			numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x,originPosY,numberparent.transform.localPosition.z);
			numberparent.DOLocalMoveY (originPosY + bitnumber * 50, intervalTime).SetUpdate (true).OnComplete (() => {
				// Only the column flagged as last clears the flag and notifies SuccessPanel, so
				// the account data appears once, after the final digit lands.
				if (isFinalState) {
					isFinalState = false;
					if (SuccessPanel.instance != null && SuccessPanel.instance.scorePanel == gameObject)
						SuccessPanel.instance.SetShowAccountData();
				}
				numberparent.DOKill ();
			});
		});
	}

	private void SetAnalysisNumber (int target)
	{
		// Padded to eight characters to match eachBitNums. For example, 4205 becomes 00004205, and
		// the first four columns stay hidden.
		string strnumber = target.ToString ().PadLeft (8, '0');
		char[] charnumbers = strnumber.ToCharArray();
		for (int i = 0; i < charnumbers.Length; i++) {
			eachBitNums [i] = int.Parse (charnumbers [i].ToString());
		}

		StartCoroutine (SetDelaySlideNumber ());
	}

	private IEnumerator SetDelaySlideNumber()
	{
		bool foundFirstNonZeroDigit = false;
		for (int i = 0; i < eachBitNums.Length; i++) {
			if ( !foundFirstNonZeroDigit ) {
				if ( eachBitNums[i] == 0 ) {
					continue;
				} else {
					foundFirstNonZeroDigit = true;
					for (int j = i; j < numberObjs.Length; j++) {
						GameHelper.SetActiveSafely (numberObjs [j], true);
						SetAlwaysSlideNumber (numberParents [j]);
					}
					// A single-digit number has its only non-zero digit in the last column, so
					// that column is also the final one.
					if ( i == (eachBitNums.Length - 1)) {
						isFinalState = true;
					}
					numberPanel.transform.DOScale(new Vector3(3,3,1),0.2f).SetUpdate(true).SetLoops(2,LoopType.Yoyo);
					SetSlideNumber (numberParents [i], eachBitNums [i]);
					yield return new WaitForSeconds (intervalTime);
				}
			} else {
				if ( i == (eachBitNums.Length - 1)) {
					isFinalState = true;
					numberPanel.transform.DOScale(new Vector3(1.5f,1.5f,1),0.2f).SetLoops(2,LoopType.Yoyo);
				}
				SetSlideNumber (numberParents [i], eachBitNums [i]);
				yield return new WaitForSeconds (intervalTime);
			}
		}
		// Zero never finds a non-zero digit, so only the last column is shown and slid to 0; this
		// still raises the final callback.
		if ( !foundFirstNonZeroDigit ) {
			GameHelper.SetActiveSafely (numberObjs [numberObjs.Length - 1], true);
			isFinalState = true;
			SetSlideNumber (numberParents [eachBitNums.Length - 1], 0);
		}
	}

	public void SetTestFunc()
	{
		SetTargetNumber (9999999);
	}
}
