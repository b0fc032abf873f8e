// Stand-in for the Android store bridge (in-app purchase). The store is not here: it answers unpaid,
// so the game stays unregistered. Only a test's own call to store_answers_paid makes it answer paid.
public class android_in_app_purchase {

	static bool paid;

	public static void store_answers_paid (bool answer) {
		paid = answer;
	}

	public static void register () {
		DEBUGGER.print ("android_in_app_purchase: asking the store, paid=" + paid);
		if (paid)
			GAME_STATE.options_registered = true;
	}
}
