/*
 * Shows the first logo, swaps to the second after 0.9 seconds and loads the Threematch scene 0.1
 * seconds later, requesting a windowed 9:16 portrait resolution at start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
	public GameObject googlelogo;

	public GameObject companylogo;

	private void Start()
	{
		this.googlelogo.SetActive(true);
		this.companylogo.SetActive(false);
		base.StartCoroutine(this.CompanylogoStart());
		// Integer math multiplies before dividing, so a 720-wide screen asks for 1280 height.
		Screen.SetResolution(Screen.width, Screen.width * 16/9, false);
	}

	private IEnumerator CompanylogoStart()
	{
		yield return new WaitForSeconds(0.9f);
		this.googlelogo.SetActive(false);
		this.companylogo.SetActive(true);
		yield return new WaitForSeconds(0.1f);
		SceneManager.LoadScene("Threematch");
	}

	private IEnumerator IOSStart()
	{
		yield return new WaitForSeconds(0.1f);
		SceneManager.LoadScene("Threematch");
	}
}
