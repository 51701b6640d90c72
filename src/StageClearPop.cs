/*
 * Plays the stage-clear sequence. Init resets the star particles, shows a truck at the player's
 * current grade and starts a tween that slides the truck in, shows the clear text with staggered
 * star effects, then slides the truck out and swaps popups. The last step pops the current popup
 * and pushes the next one. When a special mission was running, it also advances and saves the
 * mission level.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class StageClearPop : MonoBehaviour
{
	public CarPortTruck truck;

	public GameObject cleartxt;

	public UISprite stageclearcharacter;

	public int effect_index;

	public GameObject finish_Effect;

	public List<ParticleSystem> effectstar = new List<ParticleSystem>();

	public void Init( )
	{
		// effect_index is shared with EffectStart, so resetting it lets the stars replay from the
		// first one.
		effect_index = 0;
		for ( int i = 0;
			i < effectstar.Count;
			i++ )
		{
			effectstar [ i ].gameObject.SetActive( false );
			effectstar [ i ].Stop( );
		}
		FoodTruckinfo truckdata = new FoodTruckinfo( );
		truckdata.grade = GameManager.Instance.m_GameData.MyFoodTruckData.m_MyFoodTruckGrade;
		truck.SetInfo( truckdata , true );
		// Starts off to the right at x 450 so TruckStart can slide it to the centre.
		this.truck.transform.localPosition = new Vector3( 450f , 82f , 0 );
		TruckStart( );
	}

	System.Collections.IEnumerator EffectStart( )
	{
		// Each pass lights one star and waits 0.25 s, so with N stars the last one starts
		// (N-1)×0.25 s after the first.
		while ( effect_index < effectstar.Count )
		{
			effectstar [ effect_index ].gameObject.SetActive( true );
			effectstar [ effect_index ].Play( );
			Singleton <SoundManager>.Instance.PlayEffect( "hiscore" , false , 1f );
			effect_index++;
			yield return new WaitForSeconds( 0.25f );
		}
	}

	private void TruckStart( )
	{
		var seq = DOTween.Sequence( );
		var move_start_time = 0.5f;
		seq.Append( truck.transform.DOLocalMoveX( 0f , move_start_time , false ).SetEase( Ease.OutQuart ) );
		seq.AppendCallback( delegate
		{
			this.StageClearTxt_Ani( );
		} );
		// Timeline: 0.5 s entry, text and stars, a 1 s hold, then a 0.5 s exit to x -450, about 2
		// s before StageClear_Pop runs.
		seq.AppendInterval( 1f );
		var move_end_time = 0.5f;
		seq.Append( truck.transform.DOLocalMoveX( -450f , move_end_time , false ).SetEase( Ease.InQuart ) );
		seq.AppendCallback( delegate
		{
			this.StageClear_Pop( );
		} );
	}

	public void StageClearTxt_Ani( )
	{
		cleartxt.gameObject.SetActive( true );
		Singleton <SoundManager>.Instance.PlayEffect( "clear" , false );
		StartCoroutine( EffectStart( ) );
	}

	public void StageClear_Pop( )
	{
		this.cleartxt.gameObject.SetActive( false );
		Popup_Manager.INSTANCE.Popup_Pop( );
		if ( GameManager.Instance.m_specialmissionchk )
		{
			// The level is incremented before the check, so going from 4 to 5 selects popup 27
			// rather than 26.
			GameManager.Instance.m_GameData.NowMissionLevel++;
			SecurityPlayerPrefs.SetInt( "nowmissionlevel" , GameManager.Instance.m_GameData.NowMissionLevel );
			if ( GameManager.Instance.m_GameData.NowMissionLevel < 5 )
			{
				Popup_Manager.INSTANCE.popup_index = 26;
				Popup_Manager.INSTANCE.Popup_Push( );
			} else
			{
				Popup_Manager.INSTANCE.popup_index = 27;
				Popup_Manager.INSTANCE.Popup_Push( );
			}
			GameManager.Instance.m_specialmissionchk = false;
			GameManager.Instance.m_specialmissionstart = false;
		} else
		{
			Popup_Manager.INSTANCE.popup_index = 18;
			Popup_Manager.INSTANCE.Popup_Push( );
		}
	}
}
