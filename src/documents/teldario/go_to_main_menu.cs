/*
 * Requests the menu game state from GAME_STATE on every frame while enabled.
 */
using UnityEngine;

public class go_to_main_menu : MonoBehaviour {

	void Update () {
		GAME_STATE.set_game_state(GAME_STATE.GAME_MENU, "start scene");
	}
}
