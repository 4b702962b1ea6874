/*
 * First phase of the reveal: shows an animated swipe hint and waits for the player to release a
 * press or drag rightward, then hands control to nextPhase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InitiatePhase : MonoBehaviour
{
    public TweenPosition swipeHint;
    public Transform swipeToPos;
    public MonoBehaviour nextPhase;
    
    public SwipeGestureController  swipeDetect;
    
    public GameObject cubeParent;
    
    void Start()
    {
        swipeHint.gameObject.SetActive(true);
        cubeParent.SetActive(true);
        // The tween runs from the hint's current position, and Update moves its target to
        // swipeToPos every frame.
        swipeHint.from = swipeHint.transform.localPosition;
        swipeHint.enabled = true;
        
        swipeDetect.pressDelegate = InitialTouch;
        swipeDetect.dragDelegate = IntialDrag;
    }
    
    /// <summary>
    /// Only a rightward drag larger than 0.001 starts the transition.
    /// </summary>
    public void IntialDrag(Vector2 delta)
    {
        if (delta.x > 0.001f)
        {
            StartCoroutine(Transition());
        }
    }
    
    public void InitialTouch(bool pressed)
    {
        if (!pressed)
        {
            StartCoroutine(Transition());
        }
    }
    
    void Update()
    {
        swipeHint.to = swipeToPos.localPosition;
    }
    
    /// <summary>
    /// Clears both delegates first so further input cannot start the transition again, then waits
    /// one frame before disabling this phase and enabling the next.
    /// </summary>
    IEnumerator Transition()
    {
        swipeDetect.pressDelegate = null; 
        swipeDetect.dragDelegate = null;
        Destroy(swipeHint.gameObject);
        
        yield return null;
       
        this.enabled = false;
        nextPhase.enabled = true;
    }
}
