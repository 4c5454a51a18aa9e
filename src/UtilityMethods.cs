/*
 * Shared IMGUI helpers: clickPressureButton reports a press-and-release inside a rectangle using
 * static flags that Update keeps in step, and DrawOutlineThick outlines label text with offset
 * copies. A press arms hasClicked in Update; a release on the button clears it and sets
 * startHasClicked, which the next Update turns into a 0.05-second recentlyClickedUI pulse.
 */
using UnityEngine;
using System.Collections;

public class UtilityMethods : MonoBehaviour {
    
    public static bool recentlyClickedUI;
    public static bool startHasClicked; 
    public static bool UIInteraction;
    public static bool hasClicked = false;
    
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetMouseButtonDown(0))
		{
			if(!hasClicked)
			{
				hasClicked = true; 
			}
		}
		
		if(startHasClicked)
		{
			StartCoroutine(recentlyClickedUITimer());
		    StopCoroutine(resetHasClicked()); 
		    startHasClicked = false;
		}
		
	}
	
	//if the mouse button is clicked on a button which is inside the passed in rectangle
	//at the moment of release (mouseup) this function will return true
	public static bool clickPressureButton(Rect button)
    {
        // UIInteraction tracks whether an armed, held press is over this rectangle; it stays
        // unchanged only when armed and over the button but not held.
        if(hasClicked && Input.GetMouseButton(0) && button.Contains(Event.current.mousePosition))
        {
	        UIInteraction = true; 
        }
        else if(!hasClicked || !button.Contains(Event.current.mousePosition))
        {
	        UIInteraction = false; 
        }
        
        // Counts as a click only on the release frame, with the pointer inside and a press armed;
        // hasClicked is cleared so the same press cannot fire twice.
        if(Input.GetMouseButtonUp(0))
        {
        	if(button.Contains(Event.current.mousePosition))
    		{
    		    if(hasClicked)
    		    {
    		    	hasClicked = false; 
			        recentlyClickedUI = true;
			        startHasClicked = true; 
			        return true; 
    		    }
    		    
    		}
        }
		
		return false; 
    }
    
    public static IEnumerator resetHasClicked()
    {
    	yield return new WaitForSeconds(0.2f); 
    	hasClicked = false; 
    }

	public static IEnumerator recentlyClickedUITimer()
	{
		recentlyClickedUI = true; 
		yield return new WaitForSeconds(0.05f); 
		recentlyClickedUI = false; 
	}

	public static void DrawOutlineThick(Rect r, string t, Color color, Color highlightColor = new Color()){
    	
		GUI.skin.label.wordWrap = true; 

	    // An omitted highlight equals new Color(), so a black outline is used.
	    if(highlightColor == new Color()){
    	    GUI.color = Color.black; 
    		}
    		
    	else{
    		GUI.color = highlightColor;
    	}
    	
	    for(int i = -2 ; i <=1 ; i ++){ //VERTICAL LINE
	    	GUI.Label(new Rect(r.x-2,  r.y+i, r.width, r.height),  t);
	    	GUI.Label(new Rect(r.x+2,   r.y+i, r.width, r.height),  t);
	    }
		    		
	    for(int j = -1; j <= 1; j++){ //HORIZONTAL
	    	GUI.Label(new Rect(r.x+j ,  r.y-2, r.width, r.height),  t);
	    	GUI.Label(new Rect(r.x+j ,  r.y+2, r.width, r.height),  t);
	    }
		    
	    	GUI.color = color; 
	        GUI.Label(new Rect(r.x ,  r.y, r.width, r.height),  t);
			GUI.color = Color.white; 
    }
}
