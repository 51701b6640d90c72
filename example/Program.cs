// Does Unity's part for the first scene, Splash: builds its objects, then plays frames of 0.1 s until
// the Threematch scene is loaded, printing what the screen shows on the way, in seconds since the
// first frame.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

GameObject googlelogo = new GameObject("googlelogo");
GameObject companylogo = new GameObject("companylogo");
Splash splash = new GameObject("Splash").AddComponent<Splash>();
splash.googlelogo = googlelogo;
splash.companylogo = companylogo;

string shown = null;
int frame = 0;
while (frame < 50 && SceneManager.GetActiveScene().name != "Threematch")
{
	EngineLoop.Step(0.1f);
	frame++;
	string logo = googlelogo.activeSelf ? "Google logo" : companylogo.activeSelf ? "company logo" : "no logo";
	if (logo != shown)
	{
		Console.WriteLine($"{(frame - 1) * 0.1f:0.0} s: {logo} up");
		shown = logo;
	}
	if (frame == 1)
	{
		Console.WriteLine($"0.0 s: resolution set to {Screen.width} x {Screen.height}, {(Screen.fullScreen ? "full screen" : "windowed")}");
	}
}
Console.WriteLine($"{(frame - 1) * 0.1f:0.0} s: scene loaded: " + (SceneManager.GetActiveScene().name ?? "none"));
return SceneManager.GetActiveScene().name == "Threematch" ? 0 : 1;
