/*
 * Checks a switch button with three named child states: each click steps to the next state, wraps
 * after the last, raises the new state's name and leaves only the current state's object active.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ComponentTests : EngineTest {
	[Fact]
	public void SwitchButtonCyclesAndWrapsOnClick() {
		SwitchButton button = null;
		Engine.Build(() => {
			GameObject go = new GameObject("switch");
			button = go.AddComponent<SwitchButton>();
			button.states = new SwitchButonState[3];
			string[] names = { "off", "low", "high" };
			for (int i = 0; i < 3; i++) {
				GameObject state = new GameObject(names[i]);
				state.transform.parent = go.transform;
				button.states[i] = state.AddComponent<SwitchButonState>();
				button.states[i].stateName = names[i];
			}
		});
		List<string> raised = new List<string>();
		button.OnSwitchEvent += raised.Add;
		Assert.False(button.states[1].gameObject.activeSelf);
		// Four clicks from state 0 go to 1, 2, 0 and 1, so state 1 ends active.
		for (int i = 0; i < 4; i++) button.gameObject.SendMessage("OnClick");
		Assert.Equal(new[] { "low", "high", "off", "low" }, raised);
		Assert.True(button.states[1].gameObject.activeSelf);
		Assert.False(button.states[0].gameObject.activeSelf);
	}
}
