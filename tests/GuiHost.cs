// A screen for the GUI-layer tests: it runs a frame of the helper framework in BaseScreen's order
// (input, the test's update, windows, button effect, screen effect; then the test's drawing, windows,
// button effect overlay and the screen effect on top).
using System;
using UnityEngine;

public class GuiHost : MonoBehaviour
{
	public static Action onUpdate;
	public static Action onGUI;

	// a fresh start with only this screen
	public static void Open(Action update, Action gui)
	{
		Player.Reset();
		onUpdate = update;
		onGUI = gui;
		new GameObject("GuiHost", typeof(GuiHost));
		Player.Frames(2);
	}

	private void Start()
	{
		GUIHelper.InitScreen();
		ScreenEffectManager.Init();
		WindowManager.Init();
		BtnEffectManager.Init();
	}

	private void Update()
	{
		GUIHelper.InitScreen();
		InputWrapper.Update();
		if (onUpdate != null) {
			onUpdate();
		}
		WindowManager.Update();
		BtnEffectManager.Update();
		ScreenEffectManager.Update();
	}

	private void OnGUI()
	{
		GUIHelper.BeginButton();
		if (onGUI != null) {
			onGUI();
		}
		WindowManager.Draw();
		BtnEffectManager.Draw();
		GUIHelper.EndButton();
		ScreenEffectManager.Draw();
	}
}
