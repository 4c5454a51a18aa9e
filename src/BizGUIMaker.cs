/*
 * Static helpers for immediate-mode GUI text: outlined labels drawn by stacking offset copies, a
 * rect centred in the 1280x800 layout, a shared back-and-forth fade value, ASCII letter detection
 * and short "K" number formats. The drawing helpers change GUI.color and the label skin, and set
 * the colour back to white when done.
 */
using UnityEngine;

public class BizGUIMaker : MonoBehaviour {


	public static GUIStyle centeredAlignment;
	public static GUIStyle bottomAlignment;
	public static string messageToShow;

	public static bool messageShouldBeDisplayed = true;
	
	public static Vector3 firstClickLocation = Vector3.zero;
	public static Vector3 secondClickLocation = Vector3.zero;
	
	public static bool hasTapped = false;
	
	public static Rect windowRect;
	
	public static GUISkin guiSkin;

	public static Color red = new Color(1f,0.25f,0.25f,1f);
	public static Color green = new Color(0.68f,1f,0.185f,0.9f);



	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Draws six copies in the outline colour at offsets (±2,−1), (±2,0) and (0,±2), then the text
	/// on top; the default Color() (transparent black) selects black, and passing that value
	/// explicitly does too. Word wrap is left on.
	/// </summary>
	public static void DrawOutlineThick(Rect r, string t, Color color, Color highlightColor = new Color()){
	
		//save the current size of label for replacing after.
		int currentFontSize = GUI.skin.label.fontSize; 

		GUI.skin.label.wordWrap = true;

		if(highlightColor == new Color()){
		GUI.color = Color.black;
		}else{
			GUI.color = highlightColor;
		}

		for(int i= -1; i <= 0; i++){
		GUI.Label(new Rect(r.x - 2,r.y + i,r.width,r.height), t);
		GUI.Label(new Rect(r.x + 2,r.y + i,r.width,r.height), t);
		}
		for(int i= 0; i <= 0; i++){
		GUI.Label(new Rect(r.x + i,r.y - 2,r.width,r.height), t);
		GUI.Label(new Rect(r.x + i,r.y + 2,r.width,r.height), t);
		}

		GUI.color = color;


		GUI.Label(new Rect(r.x,r.y,r.width,r.height), t);
		GUI.color = Color.white;
		//restore the font size of the calling label.
		GUI.skin.label.fontSize = currentFontSize;

	}
	
	/// <summary>
	/// Returns true if any character is an ASCII letter A–Z or a–z (codes 65–90 and 97–122); an
	/// empty string gives false.
	/// </summary>
	public static bool checkForNotLatin(string stringToCheck){

		bool result = false;

		foreach(char c in stringToCheck)
		{
			int ascii = c; 

			if((ascii > 96 && ascii < 123) || (ascii > 64 && ascii < 91) ){
				result = true;
			}

		}

		return result;

	}
	
	public static void DrawOutline(Rect r, string t, Color color, Color highlightColor = new Color()){
		

		if(highlightColor == new Color()){
		GUI.color = Color.black;
		}else{
		GUI.color = highlightColor;
		}


		//save the current size of label for replacing after.
		int currentFontSize = GUI.skin.label.fontSize; 


		// Thinner outline: only three copies, one pixel off to the lower left, lower right and
		// upper right.
		GUI.Label(new Rect(r.x- 1,r.y + 1,r.width,r.height), t);
		GUI.Label(new Rect(r.x + 1,r.y + 1,r.width,r.height), t);
		GUI.Label(new Rect(r.x + 1,r.y - 1,r.width,r.height), t);
		

		GUI.color = color;
		GUI.Label(new Rect(r.x,r.y,r.width,r.height), t);


		GUI.color = Color.white;
		//restore the font size of the calling label.
		GUI.skin.label.fontSize = currentFontSize;

	}

	public  static Rect centeredRect(float windowWidth, float windowHeight){

		// Centres the rect in the 1280x800 virtual screen, so 400x200 gives x 440 and y 300.
		return new Rect(640 - (windowWidth/2), 400 - (windowHeight/2), windowWidth, windowHeight);
	}

	public static float fade = 0;
	public static bool fadeIn = false;

	/// <summary>
	/// Meant to be called once per frame; the state is static, so every caller shares one fade.
	/// While rising from below min, a call adds four times speed.
	/// </summary>
	public static float fadeInAndOut(float min, float max, float speed){
		//repeat pattern back and forth from min alpha to max alpha.
		
		if(fadeIn){
			if(fade < min){
				fade += speed * 3;
			}
			fade += speed;
			
		}else{
			fade -= speed;
			
		}


		if(fade > max){			//max, front alpha
			fade = max;
			fadeIn = false;
		}else if(fade < min){	//min, back alpha
			fade = min;
			fadeIn = true;
		}
		
		return fade;
	}

	
	public static string FormatNumber(int num){
		
		// Large values recurse on thousands, so 250000 becomes "250K", while 12345 becomes "12.3K"
		// with one optional decimal.
		if(num >= 100000)
            return FormatNumber(num/1000) + "K";
        if(num >= 10000)
            return (num/1000D).ToString("0.#") + "K";
        return num.ToString();
	}	
	
	public static string FormatNumberDeep(int num){
		
		if(num >= 100000)
            return FormatNumber(num/1000) + "K";
        if(num >= 10000)
            return (num/1000D).ToString("0.#") + "K";
        // Unlike FormatNumber, small values are also shown in thousands, so 500 gives "0.5K".
        return (num/1000D) .ToString("0.#") + "K";
			
	}	

}
