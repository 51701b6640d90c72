/*
 * Base class for popups, each of which must implement its own back-button handling.
 */
using UnityEngine;

public abstract class BackClickPop : MonoBehaviour
{
	public abstract void BackButtonClick();
}
