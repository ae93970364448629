using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ChatBox : MonoBehaviour {

	public Light faceLight;
	public AudioSource chimeSFX;

	public string[] acceptableStrings;
	public bool[] acceptableStringsBooleans;

	public Text returnText0;
	public Text returnText;
	public Text returnText2;
	public Text returnText3;
	public Text returnText4;

	public string state = "FirstPing";

	public float waitTilTime = 0;
	/// <summary>
	/// Step codes: 1 to 4 are replies, 5 and 6 hang up, 7 and 8 reconnect, 12 answers a second-ping
	/// "no", 99 waits for reboot, and 0 is idle.
	/// </summary>
	public int waitingForResponse = 0;

	public InputField myInputField;
	public Image userOfflineMsg;
	public Button myChatButton;

	/// <summary>
	/// This flag makes Update send the opening ping only once.
	/// </summary>
	public bool firstTime = true; //The ChatBox autopings

	//How many lines we have
	public int lines = 0;
	public Image myTextContainer;

	public Text textPrefab;

	public int secondPingText = 0;

	public EmotionManager myEmotionManager;

	public EnvironmentAudioManager myEnvSound;

	void Start () {
	
		myInputField.onValidateInput = ValidateInput;
	
	}

	void OnEnable(){

			BoostLight ();

	}
	
	// Update is called once per frame
	void Update () {

	if(firstTime == true){ //We ping Player 1 with the chat function
		AddText ("SB: 怎么样了？", Color.red);
		AddText ("完事儿了吗？", Color.red);
	
		chimeSFX.Play ();	
		
		firstTime = false;

		//Now highlight the text box
		FocusInput ();
			
		}


	// A step fires on the first frame after waitTilTime, and most steps queue the next code with a
	// new delay.
	if(waitingForResponse > 0){ //We have submitted a message, so wait before firing response.
			if(Time.time > waitTilTime){ //If enough time has passed...
			if(waitingForResponse == 1){


				chimeSFX.Play ();


				AddText ("SB: 很好。所以...你觉得你", Color.red);
				AddText ("明白你母亲为什么", Color.red);
				AddText ("要那样做了吗？", Color.red);


				myInputField.interactable = true;


				state = "MotherQuestion";
				waitingForResponse = 0;

				myEmotionManager.Flare ();
				myEmotionManager.DuckTo(0.8f);

				//Now highlight the text box
				FocusInput ();
	

			}else if(waitingForResponse == 2){


				chimeSFX.Play ();

				AddText ("SB: 好吧。我就再稍等一会。", Color.red);
				AddText ("你做好准备再叫我。", Color.red);
					

				state = "Parked";

				// Code 5 hangs up after one second and then parks at 99 until reboot.
				waitingForResponse = 5;

				waitTilTime = Time.time + 1f;





			}else if(waitingForResponse == 12){ //If we came from "SecondPing" and were told to wait.



				chimeSFX.Play ();


			//Add in 6 differeng chat messages	
			if(secondPingText == 1){AddText ("SB: 好吧。慢慢来。", Color.red);}
			else if(secondPingText == 2){AddText ("SB: 等你搞定之后再叫我。", Color.red);}
			else if(secondPingText == 3){AddText ("SB: 好的！ 等你做好准备再叫我。", Color.red);}
			else if(secondPingText == 4){AddText ("SB: 好吧...再联系。", Color.red);}
			else if(secondPingText == 5){AddText ("SB: 好的！", Color.red);}
			else if(secondPingText == 6){AddText ("SB: 好吧...", Color.red);}
			else{AddText ("SB: 好的", Color.red);}




				state = "Parked";
				
				waitingForResponse = 5;
				
				waitTilTime = Time.time + 1f;




			}else if(waitingForResponse == 3){//If we are told the good news and we agree.


				chimeSFX.Play ();

				AddText ("SB: 太好了，萨拉。", Color.red);
				AddText ("我在外面等你。注销之后", Color.red);
				AddText ("我们可以在马路对面见面。", Color.red);
					

				state = "Finished";
				
				waitingForResponse = 6;
				
				waitTilTime = Time.time + 1f;
					
			}else if(waitingForResponse == 4){//If we are told the good news and we do NOT agree.

				chimeSFX.Play ();

				AddText ("SB: 可以理解，萨拉。", Color.red);
				AddText ("你能随时回来吗？", Color.red);
				AddText ("我就在外面。注销之后", Color.red);
				AddText ("我们可以在马路对面见面。", Color.red);

				state = "FinishedUnsatisfied";
				
				waitingForResponse = 6;
				
				waitTilTime = Time.time + 1f;


			}else if(waitingForResponse == 5){

				AddText ("<hangs up>", Color.grey);
				
				state = "NeedsReboot";


				// No branch handles 99, so the chat stays stalled until reboot turns it into 7.
				waitingForResponse = 99;
				LogOff ();

			

			}else if(waitingForResponse == 6){

				AddText ("<hangs up>", Color.grey);
				
				state = "LockedOff";

				// This returns to idle rather than 99, so reboot never reconnects a locked-off
				// chat and only shows the offline notice.
				waitingForResponse = 0;
				LogOff ();


			}else if(waitingForResponse == 7){
				
				LogOn ();
				
				myInputField.interactable = false;
				
				// The field stays disabled for two seconds until code 8 sends the new ping.
				waitTilTime = Time.time + 2f;
				
				waitingForResponse = 8;	
			}else if(waitingForResponse == 8){
				
				myInputField.gameObject.SetActive(true);
				myInputField.interactable = true;
				
				// This counts reconnects, and past 6 the fallback line repeats.
				secondPingText = secondPingText + 1;
				
				if(secondPingText == 1){AddText ("SB: 嘿。完事儿了吗？", Color.red);}
				else if(secondPingText == 2){AddText ("SB: 嗨。搞定了吗？", Color.red);}
				else if(secondPingText == 3){AddText ("SB: 完事儿了？", Color.red);}
				else if(secondPingText == 4){AddText ("SB: ...准备好了？", Color.red);}
				else if(secondPingText == 5){AddText ("SB: 你搞定了？", Color.red);}
				else if(secondPingText == 6){AddText ("SB: ...完事儿了？", Color.red);}
				else{AddText ("SB: 完成了？", Color.red);}

				chimeSFX.Play ();

				waitingForResponse = 0;
				
				state = "SecondPing";
				
				//Highlight the text box
				FocusInput ();
			}
		}
	}

}
	/// <summary>
	/// Select plus ActivateInputField puts the caret in the field so typing works without a click.
	/// </summary>
	public void FocusInput(){
	
		myInputField.Select ();
		myInputField.ActivateInputField ();
	}

	public void LogOff(){

		myInputField.interactable = false; //Disable text
		myChatButton.gameObject.SetActive (true); //Switch to open button
	
	}

	public void LogOn () {

		myInputField.gameObject.SetActive(true);
		myInputField.interactable = true;
		
		myChatButton.gameObject.SetActive (false);


	}

	/// <summary>
	/// 99 becomes 7, which reconnects on the next Update because waitTilTime has already passed.
	/// </summary>
	public void reboot () {
	
		//If we boot and they haven't been told the reboot thing, do it.
		if(waitingForResponse == 99){waitingForResponse = 7;}

		//If we are someone who has left Mal, remind of this situation.
		if(state == "LockedOff"){userOfflineMsg.gameObject.SetActive(true);}

	}


	/// <summary>
	/// Returning '\0' rejects the character, so the field only ever holds a prefix of some
	/// acceptable string. Input is lowercased first, so only lowercase acceptable strings can be
	/// typed.
	/// </summary>
	public char ValidateInput (string text,int charIndex, char addedChar){

		//Make sure our added char is lowercase!
		addedChar = char.ToLower(addedChar);

		foreach (string acceptable in acceptableStrings){

			// The length check keeps Substring and the index in range.
			if(acceptable.Length > text.Length &&
		   	acceptable.Substring(0, text.Length) == text &&
		  		addedChar == acceptable[text.Length]) {


				myEnvSound.lastChar = addedChar;

			return addedChar;}
		}
		return '\0';
	}

	public void MakeNoise () {

		myEnvSound.PlayKeyboardClick ();
	

	}


	public void SubmitChat(){

		//Get our compare text
		string attemptText = myInputField.text;

		//If we left it blank, barebones that
		if(attemptText == string.Empty){return;}

		//Play enter key
		myEnvSound.EnterKey ();

		//If we are good and typed it out right
		bool matchedString = false;

		//This is for a sloppy string
		string failString = string.Empty;
		// If no acceptable string contains the text, failString stays empty and entry 0's answer
		// is used.
		int sloppyNumber = 0;
	
		int currentNumber = 0;
	
		int trueNum = 0;
		foreach (string acceptable in acceptableStrings){
			if(attemptText == acceptable){ //we typed acceptable
				matchedString = true; //we can skip the "send my wrong string" thing
				trueNum = currentNumber;
			}else{
			// Among partial matches the last containing string wins, and it replaces the typed
			// text in the echoed line.
			if(matchedString == false){ //Only do this check if we have NOT yet found the true acceptable
				if(acceptable.Contains(attemptText)){

					failString = acceptable;
					sloppyNumber = currentNumber;

				}
			}
		}
		
		currentNumber = currentNumber + 1;

		}

	//If we are not exactly what we expected... but sorta close.
	if(matchedString == false){

		attemptText = failString; //Now set this to say the written exactly out thing..
		trueNum = sloppyNumber; //and set the true thing we are reading with in hindsight

	
	}

		// acceptableStringsBooleans must line up with acceptableStrings index for index.
		bool isYes = acceptableStringsBooleans[trueNum];

	myInputField.text = string.Empty;

	// Input stays off until a response step turns it back on.
	myInputField.interactable = false;

	string returnString = "Archive_PC: " + attemptText;

	runChat (isYes, returnString);

	}

	public void runChat (bool saidYes, string text){

		AddText (text, Color.blue);

		// These branches change only waitingForResponse, not state, so at most one block acts per
		// submit.
		if(state == "FirstPing"){
			if(saidYes == true){ //First yes to : "did you do it"?
				waitingForResponse = 1;
				waitTilTime = Time.time + 4;

				myInputField.interactable = false;

			}else{ //First no to : "did you do it"?
				waitingForResponse = 2;
				waitTilTime = Time.time + 2;

				myInputField.interactable = false;

			}
		}


		if(state == "SecondPing"){
					if(saidYes == true){ //Second yes to : "did you do it"? : Get the mom question.
						waitingForResponse = 1;
						waitTilTime = Time.time + 4;

						myInputField.interactable = false;

					}else{ //Second no to : "did you do it"? Repeat sessions.
						waitingForResponse = 12;
						waitTilTime = Time.time + 2;

						myInputField.interactable = false;

					}
				}

		if(state == "MotherQuestion"){

			if(saidYes == true){ //Yes to the mom question.
				waitingForResponse = 3;
				waitTilTime = Time.time + 3.5f;

				myInputField.interactable = false;

			}else{ //No to the mom question.
				waitingForResponse = 4;
				waitTilTime = Time.time + 3.5f;

				myInputField.interactable = false;

			}
		}
	}




	public void AddText (string text, Color color){

		//Figure out how long the name is by the colon position


		string nameString = null; //make it empty or the name
	
	// The name runs through the first colon, so "SB: hi" gives "SB:". It is drawn over the message
	// at the same spot in the given colour, while the body is dark grey.
	if(text.Contains(":")){
		
		nameString = text.Substring(0, text.IndexOf(":") + 1); //Find name
	
	}else{

		nameString = string.Empty;
			
	}
		//create two texts, the name and tyhe message.
		Text writingChild = Instantiate(textPrefab);
		writingChild.text = text;
		// Grey lines keep their grey.
		if(color != Color.grey){
			writingChild.color = new Color(0.2f, 0.2f, 0.2f, 1);
		}else{
			writingChild.color = Color.grey;

		}
		
		writingChild.transform.SetParent(myTextContainer.transform, false);
	

		writingChild.rectTransform.anchoredPosition = new Vector2(10, lines * -25 - 10);

		if(nameString != string.Empty){ //if we actually have a name to display
		
			Text writingChild2 = Instantiate (textPrefab);
			writingChild2.text = nameString;
			writingChild2.color = color;
			
			writingChild2.transform.SetParent(myTextContainer.transform, false);
			// The name is drawn last so it sits on top of the body text.
			writingChild2.gameObject.transform.SetAsLastSibling();

			writingChild2.rectTransform.anchoredPosition = new Vector2(10, lines * -25 - 10);
			
		}
			// The container height is max(144, lines*25 + 10), so 6 lines give 160.
			lines = lines + 1;

		//resize the area
		((RectTransform) myTextContainer.GetComponent (typeof(RectTransform))).sizeDelta = new Vector2(300, Mathf.Max(144, (lines * 25) + 10)); //minimaximize
	
		((ScrollRect) myTextContainer.gameObject.transform.parent.GetComponent (typeof(ScrollRect))).velocity = new Vector2(0, 10000);

	}


	public void ReloadAddText (string text, Color color){

	// Red and blue entries step back a row, so they land on the previous entry's row instead of a
	// new one.
	if(color == Color.red || color == Color.blue){
	lines = lines - 1;
	}

		Text writingChild = Instantiate(textPrefab);
		writingChild.text = text;
		writingChild.color = color;

		writingChild.transform.SetParent(myTextContainer.transform, false);

		writingChild.rectTransform.anchoredPosition = new Vector2(10, lines * -25 - 10);
		lines = lines + 1;


		((RectTransform) myTextContainer.GetComponent (typeof(RectTransform))).sizeDelta = new Vector2(300, Mathf.Max(144, (lines * 25) + 10)); //minimax


		((ScrollRect) myTextContainer.gameObject.transform.parent.GetComponent (typeof(ScrollRect))).velocity = new Vector2(0, 10000);
	}

public void BoostLight () {

	((LightFlicker) faceLight.GetComponent (typeof(LightFlicker))).baseLight = 0.1f;
	((LightFlicker) faceLight.GetComponent (typeof(LightFlicker))).delta = 0.5f;

}


	public void DimLight () {

	faceLight.intensity = 0.15f;
	((LightFlicker) faceLight.GetComponent (typeof(LightFlicker))).baseLight = 0.15f;
	((LightFlicker) faceLight.GetComponent (typeof(LightFlicker))).delta = 0.15f;
	
}



}
