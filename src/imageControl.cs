/*
 * Toggles an image between normal and zoomed views. Each click copies the normal background sprite
 * into the zoomed one, flips imageIsZoomedIn, swaps the button icon and fires animator triggers.
 * Zooming fades the black screen out and deactivates it after half a second, and unzooming
 * reactivates it before fading in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class imageControl : MonoBehaviour {

    public Sprite iconZoomIn;
    public Sprite iconZoomOut;
    public GameObject imagem;

    public Animator bgController;
    public Image normalBG;
    public Image zoomBG;

    public Animator bgColorController;
    public Animator blackScreenController;

    public GameObject blackScreen;

    public bool imageIsZoomedIn = false;



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    public void clickZoom()
    {
        zoomBG.sprite = normalBG.sprite;

        if (imageIsZoomedIn == false)
        {

            imageIsZoomedIn = true;
            imagem.GetComponent<Image>().sprite = iconZoomIn;

            bgController.SetTrigger("btnZoomOut");
            StartCoroutine(waitHalf());
            blackScreenController.SetTrigger("btnFadeOut");
        }
        else
        {
            imageIsZoomedIn = false;
            imagem.GetComponent<Image>().sprite = iconZoomOut;


            bgController.SetTrigger("btnZoomIn");
            // The screen must be active again before the fade-in, because waitHalf left it
            // inactive.
            blackScreen.SetActive(true);
            blackScreenController.SetTrigger("btnFadeIn");
        }
    }

    IEnumerator waitHalf(){
        
        // A second click within this half second reactivates the screen, but it is still switched
        // off here.
        yield return new WaitForSeconds(.5f);
        blackScreen.SetActive(false);
    }
}
