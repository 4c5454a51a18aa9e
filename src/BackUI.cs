/*
 * Runs the in-game heads-up display and the countdown, combo, level-up and game-over screens with
 * Unity's immediate-mode GUI, and turns taps into asteroid hits or misses. Most game state lives
 * in public static fields (score, misses, combo count, power-up timers, gameOver), so other
 * scripts can read and reset it without a reference. Update derives the level and score multiplier
 * each frame and starts the combo banner. OnGUI lays everything out on a fixed 1280x800 screen
 * scaled to the real one, and handles button presses. Power-ups spend a count stored in
 * PlayerPrefs and run as coroutines that count a static field down to zero, which OnGUI reads to
 * draw icons and banners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// Scene component that Start stores in the static instance field, so other objects can reach the
/// UI; it owns the tap-message list and the non-static click flags.
/// </summary>
public class BackUI : MonoBehaviour
{

	//static;
	public static float score = 0;
	
		
	//asteroids destroyed
	public static int asteroidsDestroyed = 0;
	
	//misses
	public static int misses = 0;

	//scale
	private Vector3 scale;



	//Game Over
	public static bool gameOver = false;
	/// <summary>
	/// gameOver marks the end of a round, and showLossScreen picks which game-over layout OnGUI
	/// draws: true gives the dimmed Game Over card, false the summary with Replay and Back.
	/// </summary>
	public static bool showLossScreen = false;

	//multiple click prevention
	public bool replayBlock = false;

	//limit clicks to one per press
	private bool doneThisClick = false;



	//instance so the objects know where to find the UI
	public static BackUI instance;



	//power ups and shield
	public static int freeze;
	/// <summary>
	/// Each power-up field holds the seconds left on its running timer and is 0 when idle; the
	/// counts the player owns are kept separately in PlayerPrefs under "shield", "mini", "freeze"
	/// and "nuke".
	/// </summary>
	public static int shield;
	public static int mini;
	public static int nuke;



	//games played
	public static int numberOfGamesPlayed = 0;


	
	//begin a list of taps
	public ArrayList clicks = new ArrayList();



	//message about power ups
	private Texture powerIconUsed;
	private string powerNameUsed = string.Empty;


	//multiplier upgrade
	public static int asteroidsComboed = 0;

	/// <summary>
	/// True for the two seconds showComboMessage holds it; OnGUI draws the Combo banner while it is
	/// set and the round is not over.
	/// </summary>
	private bool showCombo = false;




	//is the game on an ipad or iphone grid?
	public static bool mobile = true;



    public static int level = 1;



	/// <summary>
	/// Combo sizes that must be exceeded to gain each extra multiplier step, added in ascending
	/// order by Start.
	/// </summary>
	ArrayList multiplierThresholds = new ArrayList();


	/// <summary>
	/// Equals 1 plus the number of thresholds the combo has passed, so it ranges from 1 to 5; hit
	/// messages show it as "+N".
	/// </summary>
	public static int scoreMultiplier = 1;



	/// <summary>
	/// Registers the shared instance, fills the thresholds, plays the intro sound and spawns the
	/// explode prefab; the shield prefab is created and destroyed at once, and Destroy takes effect
	/// at the end of the frame.
	/// </summary>
	void Start () {

		multiplierThresholds.Add(10);
		multiplierThresholds.Add(35);
		multiplierThresholds.Add(90);
		multiplierThresholds.Add(200);
		
		instance = this;
				
		ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.companyLogoIntro);
		
		Instantiate(ResourceClass.instance.explode);

		GameObject shieldObject = Instantiate(ResourceClass.instance.shield);
		
		Destroy(shieldObject);
	}
	
	/// <summary>
	/// The level is recomputed from the score every frame, so a value written elsewhere is replaced
	/// on the next frame; a score of 7 gives RoundToInt(2.33) + 1 = 3.
	/// </summary>
	void Update () {
	
	    //calculate level
        level = Mathf.RoundToInt(score / 3) + 1;
        
        
        	//prevent shield defaulting to zero.
	    if(!StartNewGame.startedGame && !GameManager.gameStarted && PlayerPrefs.GetInt("shield") == 0){
	        // Whenever no game is running, a stored shield count of 0 is raised to 1.
	        PlayerPrefs.SetInt("shield", 1);
		}
	    
		if(StartNewGame.startedGame){
			//calculate combos, but do not show until there is a combo
			int result = 1;
			
			// Counts only thresholds strictly below the combo: a combo of 36 passes 10 and 35,
			// giving 3, while exactly 35 gives 2.
			foreach(int threshold in multiplierThresholds){
				
				if(asteroidsComboed > threshold)
				result += 1;
				
			}
			
			// The banner plays only when the multiplier rises; a miss zeroes the combo, which
			// drops the multiplier back to 1 with no banner.
			if(result != scoreMultiplier){
				if(result > scoreMultiplier){
				StartCoroutine(showComboMessage());
				}
				scoreMultiplier = result;
			}
		
		}
		
	}
	
	
	/// <summary>
	/// All rects are in a 1280x800 virtual screen; the scale matrix stretches it to the real
	/// resolution, so a 1920x1200 screen gives a factor of 1.5 on both axes.
	/// </summary>
	void OnGUI()
 	{

		scale.x = Screen.width/1280f;
		scale.y = Screen.height/800f;
		scale.z = 1;
		
		var svMat = GUI.matrix; // Save current matrix
		// Substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		
		//power ups
		Rect shieldRect = new Rect(10,675,90,90);
		// These rects are both where the icons are drawn and their tap areas; the shot handling
		// below uses them to keep icon taps from counting as shots.
		Rect miniRect = new Rect(112,700,90,90);
		Rect freezeRect = new Rect(1078,700,90,90);
		Rect nukeRect = new Rect(1180,675,90,90);



    	//The game is only run when the game starts.

		if(StartNewGame.startedGame){

	// Font size and alignment are set on the shared skin, so they carry over to every later label
	// until changed again.
	GUI.skin.label.fontSize = 41;
    GUI.skin.label.alignment = TextAnchor.MiddleCenter;



	//flicker the freeze effect to show it over the dots interface.
	if(freeze > 0){
	    // A white overlay at 10% alpha tints the whole screen while a freeze is counting down.
	    GUI.color = new Color(1,1,1,0.1f);
	    GUI.DrawTexture(new Rect(0,0,1280,800),ResourceClass.instance.whiteBg);
	}


	        GUI.color = Color.yellow;
		    // DrawOutlineThick resets GUI.color to white afterwards, so each coloured draw below
		    // sets its own colour.
		    BizGUIMaker.DrawOutlineThick(new Rect(0,-15,1280,100), "Score: " + Mathf.RoundToInt(score),Color.yellow);
	        
	        
	 //Power up icons should be hidden when playing a message
     if(!gameOver){   	        

	    //Show a shield icon next to score.
	    if(shield > 0){
	            // Each icon shows one of three states: a running timer's seconds in yellow, the
	            // stored count in white when some remain, or a stored 0 in red with the thinner
	            // outline.
	            GUI.DrawTexture(shieldRect, ResourceClass.instance.shieldIcon);
    		    BizGUIMaker.DrawOutlineThick(shieldRect, shield.ToString(), Color.yellow);
    		}else{
		        if(PlayerPrefs.GetInt("shield") > 0){
		            GUI.DrawTexture(shieldRect, ResourceClass.instance.shieldIcon);
			        BizGUIMaker.DrawOutlineThick(shieldRect, PlayerPrefs.GetInt("shield").ToString(), Color.white);
			    }else{
		            GUI.DrawTexture(shieldRect, ResourceClass.instance.shieldIcon);
			        BizGUIMaker.DrawOutline(shieldRect, PlayerPrefs.GetInt("shield").ToString(), Color.red);
			    }
			    
			}
    		    
    	//begin shield icon
    	if(UtilityMethods.clickPressureButton(shieldRect) && shield == 0 && PlayerPrefs.GetInt("shield") > 0){
    	    
            // A tap activates the shield only when none is running and at least one is stored;
            // shieldTimer spends the stored charge.
            ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.forcefieldSound);
	        StartCoroutine(shieldTimer());
    	    
    	}
    	
    	
    	    //Show a miniaturise icon
    	    if(mini > 0){
    		    GUI.DrawTexture(miniRect, ResourceClass.instance.miniaturiseIcon);
    		    BizGUIMaker.DrawOutlineThick(miniRect, mini.ToString(), Color.yellow);
    		}else{
		        if(PlayerPrefs.GetInt("mini") > 0){
		            GUI.DrawTexture(miniRect, ResourceClass.instance.miniaturiseIcon);
			        BizGUIMaker.DrawOutlineThick(miniRect, PlayerPrefs.GetInt("mini").ToString(), Color.white);
			    }else{
		            GUI.DrawTexture(miniRect, ResourceClass.instance.miniaturiseIcon);
			        BizGUIMaker.DrawOutline(miniRect, PlayerPrefs.GetInt("mini").ToString(), Color.red);
			    }
			    
			}
    	                
    	//begin mini icon
    	if(UtilityMethods.clickPressureButton(miniRect) && mini == 0 && PlayerPrefs.GetInt("mini") > 0){
    	    
    	    ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.forcefieldSound);
	        // Shrinking works by flagging the object tagged "planet", which must exist with a
	        // Planet component when the button is pressed.
	        GameObject.FindGameObjectWithTag("planet").GetComponent<Planet>().mini = true;
	        StartCoroutine(miniaturiseTimer());
    	    
    	}
    	                

	    //Show a time freeze icon
	    if(freeze > 0){
		    GUI.DrawTexture(freezeRect, ResourceClass.instance.timeFreezeIcon);
		    BizGUIMaker.DrawOutlineThick(freezeRect, freeze.ToString(), Color.yellow);
		}else{		    
		    if(PlayerPrefs.GetInt("freeze") > 0){
		        GUI.DrawTexture(freezeRect, ResourceClass.instance.timeFreezeIcon);
			    BizGUIMaker.DrawOutlineThick(freezeRect, PlayerPrefs.GetInt("freeze").ToString(), Color.white);
			}else{
		        GUI.DrawTexture(freezeRect, ResourceClass.instance.timeFreezeIcon);
			    BizGUIMaker.DrawOutline(freezeRect, PlayerPrefs.GetInt("freeze").ToString(), Color.red);
			}

		}


		//begin freeze icon
		if(UtilityMethods.clickPressureButton(freezeRect) && freeze == 0 && PlayerPrefs.GetInt("freeze") > 0){
		    
            ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.forcefieldSound);
	        StartCoroutine(freezeTimer());
		    
		}


	    //Show a nuke an icon
	    if(nuke > 0){
		    GUI.DrawTexture(nukeRect, ResourceClass.instance.nukeIcon);
		    BizGUIMaker.DrawOutlineThick(nukeRect, nuke.ToString(), Color.yellow);
		}else{		    
		    if(PlayerPrefs.GetInt("nuke") > 0){
		        GUI.DrawTexture(nukeRect, ResourceClass.instance.nukeIcon);
			    BizGUIMaker.DrawOutlineThick(nukeRect, PlayerPrefs.GetInt("nuke").ToString(), Color.white);
			}else{
		        GUI.DrawTexture(nukeRect, ResourceClass.instance.nukeIcon);
			    BizGUIMaker.DrawOutline(nukeRect, PlayerPrefs.GetInt("nuke").ToString(), Color.red);
			}
		}
		
		
		//begin nuke icon
		if(UtilityMethods.clickPressureButton(nukeRect) && nuke == 0 && PlayerPrefs.GetInt("nuke") > 0){
		    
            ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.forcefieldSound);
	        StartCoroutine(nukeTimer());
		    
		}
		
		
        }
		
		// The "Used!" banners read the same countdown fields and show only at the start of each
		// timer; the if-else order lets at most one show, nuke first.
		GUI.skin.label.fontSize = 55;
		
		//show when any icon is used
		if(nuke > 0){
		    
        	    // Nuke reads 2 then 1, so its banner lasts its full two seconds; freeze shows
        	    // above 5 (7 and 6), shrink above 10 (12 and 11) and shield above 3 (5 and 4),
        	    // about two seconds each.
        	    GUI.DrawTexture(new Rect(605,650,70,70),ResourceClass.instance.nukeIcon);
			    BizGUIMaker.DrawOutlineThick(new Rect(290,660,700,180), "Nuke Used!",Color.yellow);						    
        
        }else if(freeze > 5){
		    
        	    GUI.DrawTexture(new Rect(605,650,70,70),ResourceClass.instance.timeFreezeIcon);		    
			    BizGUIMaker.DrawOutlineThick(new Rect(290,660,700,180), "Time Freeze Used!",Color.cyan);						    
        
        }else if(mini > 10){
		    
        	    GUI.DrawTexture(new Rect(605,650,70,70),ResourceClass.instance.miniaturiseIcon);		    
			    BizGUIMaker.DrawOutlineThick(new Rect(290,660,700,180), "Shrink Used!",Color.red);						    
        
        }else if(shield > 3){
		    
        	    GUI.DrawTexture(new Rect(605,650,70,70),ResourceClass.instance.shieldIcon);
			    BizGUIMaker.DrawOutlineThick(new Rect(290,665,700,180), "Shield Used!",Color.cyan);
        
        }
		
		
	//game over screen with icon
	if(gameOver && showLossScreen && !GameManager.showRatingMessage){


	//black semi transparent background.
	GUI.color = new Color(1,1,1,0.6f);	
	// Full-screen loss card, skipped while a rating prompt is up; it ranks this round's score,
	// while the summary screen ranks the stored hiscore.
	GUI.DrawTexture(new Rect(0,0,1280,800),ResourceClass.instance.blackBg);
			    

	GUI.skin.label.fontSize = 100;
	GUI.color = Color.white;
	GUI.DrawTexture(new Rect(470,130,340,260),ResourceClass.instance.gameOverIcon);
	BizGUIMaker.DrawOutlineThick(new Rect(0,300,1280,200), "Game Over", Color.red);
	
	GUI.skin.label.fontSize = 70;
    BizGUIMaker.DrawOutlineThick(new Rect(0,420,1280,200), "Score: " + score, Color.white);

	GUI.skin.label.fontSize = 35;
    BizGUIMaker.DrawOutlineThick(new Rect(0,510,1280,200), "Global Rank: " + GameManager.instance.getRank((int)score), Color.white);


	}else if(gameOver && !showLossScreen && !GameManager.levelUp){
	   //show the relevant scores and buttons, then allow the user to replay or quit

    		GUI.skin.label.fontSize = 70;
    		// Summary screen with Replay and Back, drawn only when the loss card is off and no
    		// level-up is showing.
    		BizGUIMaker.DrawOutlineThick(new Rect(0,90,1280,100), "Game Over", Color.red);

		GUI.skin.label.fontSize = 40;
        BizGUIMaker.DrawOutlineThick(new Rect(0,160,1280,100), "Score: " + Mathf.RoundToInt(score),Color.yellow);
        BizGUIMaker.DrawOutlineThick(new Rect(0,220,1280,100), "Hiscore: " + PlayerPrefs.GetInt("hiscore"),Color.white);

		GUI.skin.label.fontSize = 35;
        BizGUIMaker.DrawOutlineThick(new Rect(0,280,1280,100), "Global Rank: " + GameManager.instance.getRank((PlayerPrefs.GetInt("hiscore"))),Color.white);
        
        
        //show the credits according to the score and place a coin icon next to the credits balance.
        
		GUI.DrawTexture(new Rect(490,380,40,40),ResourceClass.instance.coinIcon);
	
        // Credits are 1 plus the score over 10, rounded, so a score of 47 gives 1 + 5 = 6; the XP
        // line shows five times the score.
        BizGUIMaker.DrawOutlineThick(new Rect(30,350,1280,100), "Credits: " + (1 + Mathf.RoundToInt(score / 10)),Color.white);
        
        BizGUIMaker.DrawOutlineThick(new Rect(0,410,1280,100), "XP: +" + (score * 5) + "xp",Color.white);
        
        
        //draw the XP next level bar
		GUI.DrawTexture(new Rect(415,520,450,50),ResourceClass.instance.whiteBg);
		
		// The fill is 450 times the stored XP's share of the next threshold, so 150 of 300 xp
		// gives 225; it sits between the white backing and the empty-bar frame drawn over it.
		GUI.DrawTexture(new Rect(415,520,450*( PlayerPrefs.GetInt("xp") / (float) GameManager.nextThreshold ),50),ResourceClass.instance.xpBar);
		GUI.DrawTexture(new Rect(415,520,450,50),ResourceClass.instance.xpBarEmpty);
		
		
        BizGUIMaker.DrawOutlineThick(new Rect(415,520,450,50), PlayerPrefs.GetInt("xp") + "xp/" + GameManager.nextThreshold + "xp",Color.white);
				
				
                //Show a replay button near the bottom of the screen.
			    Rect replayPos = new Rect(440,585,400,100);
			    GUI.skin.label.fontSize = 56;
			    GUI.color = Color.yellow;
                BizGUIMaker.DrawOutlineThick(replayPos, "Replay", Color.yellow);//replay


                // Replay goes straight to a new countdown: startedGame stays set and initiate is
                // raised, while the round's counters and combo are zeroed.
                if(UtilityMethods.clickPressureButton(replayPos) && !replayBlock && !GameManager.levelUp){
                    
		            ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);
                    
                    gameOver = false;
                    StartNewGame.initiate = true;
                    
                    StartNewGame.gameInitiated = false;
				    // Setting the countdown back to 5 brings the instruction screen back before
				    // play.
				    StartNewGame.countdown = 5;
					score = 0;
					// Update overwrites level from the score next frame, so with score 0 it
					// becomes 1.
					level = 0;
					asteroidsDestroyed = 0;
					misses = 0;					
					DotGenerator.numberOfAsteroidsCreatedAtm = 0;
					
					scoreMultiplier = 1;
					asteroidsComboed = 0;
					
                }

                //Show a back button near the bottom of the screen.
			    Rect backPos = new Rect(440,675,400,100);
                BizGUIMaker.DrawOutlineThick(backPos, "Back", Color.white);//back
                
                // Back returns to the menu: both started flags and initiate are cleared and a new
                // home planet is spawned.
                if(UtilityMethods.clickPressureButton(backPos) && !replayBlock && !GameManager.levelUp){

		            ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.select);


					GameManager.gameStarted = false;
					
					StartNewGame.initiate = false;
					StartNewGame.gameInitiated = false;
					
					StartNewGame.startedGame = false;
				    StartNewGame.countdown = 5;

                    gameOver = false;

					score = 0;
					level = 0;
					asteroidsDestroyed = 0;
					misses = 0;
					
					//recreate the home planet
					Instantiate(ResourceClass.instance.homePlanet);
					
					
					DotGenerator.numberOfAsteroidsCreatedAtm = 0;
					
					scoreMultiplier = 1;
					asteroidsComboed = 0;

                }

		}


	//the countdown and the game starting.

	GUI.skin.label.fontSize = 130;

	// Shown only until the game is initiated: 5 and 4 show the instructions, 1 to 3 (or anything
	// above 5) show the number, and 0 or below shows "Start!".
	if(!StartNewGame.gameInitiated){

		if(StartNewGame.countdown > 0 && StartNewGame.countdown != 4 && StartNewGame.countdown != 5){
		    BizGUIMaker.DrawOutlineThick(new Rect(0,340,1280,120),StartNewGame.countdown.ToString(),Color.yellow);	
		}else if(StartNewGame.countdown == 4 || StartNewGame.countdown == 5){ 
		    GUI.skin.label.fontSize = 52;
		    
	        GUI.DrawTexture(new Rect(515,170,250,250),ResourceClass.instance.asteroidTouchIcon);   
		    
		    BizGUIMaker.DrawOutlineThick(new Rect(150,425,980,120),"Tap the Asteroids before they EXPLODE the planet!",Color.white);	
				
		}else{
		    GUI.skin.label.fontSize = 140; 
		    
		    BizGUIMaker.DrawOutlineThick(new Rect(0,340,1280,120),"Start!",Color.yellow);	
				
		}
		
	}


	//Check for game touches, to damage asteroids.

	//cross hairs
	if(Input.GetMouseButton(0)){
	    // The crosshair is centred on the pointer in GUI coordinates for as long as the button is
	    // held.
	    GUI.DrawTexture(new Rect(Event.current.mousePosition.x-60,Event.current.mousePosition.y-60,120,120),ResourceClass.instance.crosshairs);
	}



	//draw messages
	foreach(string[] message in clicks){
		// Each entry is {x, y, text, expiry}; miss texts are drawn red and smaller, hits yellow.
		if(message[2].Contains("Miss")){
			GUI.color = Color.red;
		    GUI.skin.label.fontSize = 45;
		}else{
			GUI.color = Color.yellow;
			GUI.skin.label.fontSize = 50;
		}


		    // The expiry is stored as a string and parsed back each frame, so a message stays
		    // about one second, drawn roughly centred above the tap point.
		    if(Convert.ToDateTime(message[3]) > DateTime.Now){		        
		        GUI.Label(new Rect((Convert.ToSingle(message[0])-205), (Convert.ToSingle(message[1])-180), 420, 120), message[2]);
		    }

	}


		// Releasing the button re-arms doneThisClick, so holding it down fires only one shot.
		if(Input.GetMouseButtonUp(0)){

			doneThisClick = false;

		}

		//check for clicks
		if(Input.GetMouseButtonDown(0) && StartNewGame.gameInitiated && !gameOver && !doneThisClick){

			// The laser sound plays for every press during play, including presses on a power-up
			// icon, which are then left out of hit testing.
			ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.laser);
			
			// Taps inside an icon rect count as neither hit nor miss and do not set doneThisClick.
			if(!shieldRect.Contains(Event.current.mousePosition) && !miniRect.Contains(Event.current.mousePosition) && !freezeRect.Contains(Event.current.mousePosition) && !nukeRect.Contains(Event.current.mousePosition)){

			//limit clicks to one frame, prevent clicking too fast.
			doneThisClick = true;

			RaycastHit hit;
			// The ray uses screen pixels from Input.mousePosition and reaches 100 units; the label
			// position uses the GUI event position instead.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			string[] message = null;
			
			// Hitting something not tagged "dot" leaves message null, so nothing is shown and no
			// miss is counted; only hitting nothing at all is a miss.
			if(Physics.Raycast(ray,out hit, 100)){
			    
			    		// A hit is only labelled here; this method changes neither score nor combo
			    		// for it.
			    		if(hit.collider.gameObject.tag.Equals("dot")){

			    //create a tuple of the click events - coordinates and what to display
			    message = new string[] {
			    Event.current.mousePosition.x.ToString(), Event.current.mousePosition.y.ToString(),
				"+" + scoreMultiplier,
				DateTime.Now.AddSeconds(1).ToString()
			    };

			
				}
				
			}else{

				    ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.missedLaser);
				    // A miss adds to misses and zeroes the combo, which Update turns into a
				    // multiplier of 1.
				    misses += 1;

                   //Breaking the score multiplier on misses.
			       asteroidsComboed = 0;


				    message = new string[] {
				    Event.current.mousePosition.x.ToString(), Event.current.mousePosition.y.ToString(),
					"Miss! Combo Broken!",
					DateTime.Now.AddSeconds(1).ToString()
				    };

			}


				//add the new message
				if(clicks.Count > 3){
					// The list is emptied once it holds more than three entries, so at most four
					// messages are kept and older ones vanish even before they expire.
					clicks.Clear();
				}

				if(message != null)
				if(!clicks.Contains(message)){
					clicks.Add(message);
				}

			}

		}
		

	}
	//end in game clicks and touches

			
		//This is the combo logic
        if(showCombo && !gameOver){
                
                GUI.skin.label.fontSize = 85;
			    // Shown while showCombo is set, with the new multiplier beneath it.
			    BizGUIMaker.DrawOutlineThick(new Rect(390,295,500,150), "Combo!", Color.yellow);
			    
			    GUI.skin.label.fontSize = 60;
	            GUI.DrawTexture(new Rect(555,405,170,170),ResourceClass.instance.comboIcon);   
			    BizGUIMaker.DrawOutlineThick(new Rect(440,420,400,150), "x" + scoreMultiplier, Color.yellow);

        }
        
        
		//This is the level up logic
        if(GameManager.levelUp && !showLossScreen){
        
	        //black semi transparent background.
	        GUI.color = new Color(1,1,1,0.4f);	
	        GUI.DrawTexture(new Rect(0,0,1280,800),ResourceClass.instance.blackBg);
        
        
        	GUI.skin.label.fontSize = 80;
        	GUI.color = Color.white;
        
				GUI.DrawTexture(new Rect(440,200,400,400),ResourceClass.instance.levelIcon); 

			    BizGUIMaker.DrawOutlineThick(new Rect(240,220,800,300), "Level Up!",Color.white);		
			    
				GUI.skin.label.fontSize = 120;
			    BizGUIMaker.DrawOutlineThick(new Rect(240,325,800,300), GameManager.currentLevel.ToString(),Color.yellow);		
			    
				GUI.skin.label.fontSize = 45;
			    // The reward shown is five credits per level, so level 4 shows 20; this line only
			    // displays it.
			    BizGUIMaker.DrawOutlineThick(new Rect(140,425,1000,300), "Reward: " + (GameManager.currentLevel * 5) + " Credits",Color.white);					    
			    
		}


 		//set guidrawtexture depth for the score matrix.
		GUI.depth = -10;

 		
		// Depth -10 draws this script above OnGUI scripts with a higher depth; restoring the saved
		// matrix keeps later GUI code unscaled.
		GUI.matrix = svMat; // Restore matrix

	}
	//end onGui


	public IEnumerator freezeTimer() {
		    // Spends one stored freeze, then counts freeze from 7 down by one per second, reaching
		    // 0 after seven seconds; OnGUI's freeze == 0 check stops a second start while it runs.
		    PlayerPrefs.SetInt("freeze", PlayerPrefs.GetInt("freeze") - 1);
	    	freeze = 7;
	        for(int i = 0; i < 7; i++){
	    		yield return new WaitForSeconds (1);
	            freeze -= 1;
	        }
	        freeze = 0;
	}


	public IEnumerator miniaturiseTimer() {
		    PlayerPrefs.SetInt("mini", PlayerPrefs.GetInt("mini") - 1);
	    	// Shrink lasts twelve seconds, counting 12 down to 0; the planet's mini flag is set in
	    	// OnGUI, not here.
	    	mini = 12;
	        for(int i = 0; i < 12; i++){
	    		yield return new WaitForSeconds (1);
	            mini -= 1;
	        }
	        mini = 0;
	}
	
	
	public IEnumerator shieldTimer() {
		    PlayerPrefs.SetInt("shield", PlayerPrefs.GetInt("shield") - 1);
	    	// Starts at 6 but is decremented before each wait, so it reads 5 down to 1 over five
	    	// seconds, then 0; the shield prefab is spawned when the timer starts.
	    	shield = 6;
	    	Instantiate(ResourceClass.instance.shield);

	        for(int i = 0; i < 5; i++){
	            shield -= 1;
	    		yield return new WaitForSeconds (1);
	        }
	        shield = 0;
	}

	public IEnumerator nukeTimer() {
		    PlayerPrefs.SetInt("nuke", PlayerPrefs.GetInt("nuke") - 1);
	    	// Nuke lasts two seconds, reading 2 then 1 before dropping to 0.
	    	nuke = 2;
	        for(int i = 0; i < 2; i++){
	    		yield return new WaitForSeconds (1);
	            nuke -= 1;
	        }
	        nuke = 0;
	}

	
	public bool IsDivisble(int x, int n) {
        // True when n divides x exactly; an n of 0 throws DivideByZeroException.
        return (x % n) == 0;
    }
    
	public IEnumerator showComboMessage() {
		    // Plays the level-up sound and keeps showCombo set for two seconds.
		    showCombo = true;

		    ResourceClass.instance.source.PlayOneShot(ResourceClass.instance.levelUpSound);

	    		yield return new WaitForSeconds(2f);

		    showCombo = false;
	}
	
}
