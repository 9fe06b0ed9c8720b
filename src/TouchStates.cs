/*
 * Base input controller for touch and mouse. Each frame it turns drags, taps and swipes into
 * virtual hooks that subclasses override. A press that selects no UI element raycasts into the 3D
 * scene and remembers the object hit. On release it fires the mouse-up hooks, and a click only if
 * the same object is still under the pointer. While the pointer is held, a selected UI object
 * tagged for vertical or horizontal dragging gets each frame's delta, scaled to the canvas
 * reference resolution. It also runs a black fade overlay ahead of a scene load, a sliding panel
 * opened by shaking or pressing R, and quitting on escape.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchStates : MonoBehaviour
{
	Vector2 Startpos;
	Vector3 delta;
	float horizontalTouch;

	public Image blackOverlay;
	public LayerMask clickableObjectMask;
	/// <summary>
	/// Refreshed from the EventSystem on press, while held and on release.
	/// </summary>
	public GameObject lastSelected;
    public EventSystem eventHandler;

    Vector3 scaleVector = new Vector3(1.05f, 1.05f, 1f);
    Vector3 normalVector = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Holds the 3D object hit on the last touch press and is cleared after the release is handled.
    /// </summary>
    public GameObject MouseDownObj;
    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;
    /// <summary>
    /// A release must land at least a quarter of the screen width from the press to count as a
    /// swipe.
    /// </summary>
    float minSwipeDistX;
    float swipeDistanceBase;
    private bool isScrolling;
    private Vector3 lastPos = Vector3.zero;
    private CanvasScaler _canvasScaler;
    private GameObject _canvas;
    /// <summary>
    /// Scale from screen to reference resolution, mixed between the width and height ratios by the
    /// CanvasScaler match value.
    /// </summary>
    private float dpiScaler = 1;
    public Image BTM;

    void Awake()
	{
		Application.targetFrameRate = 60;
        eventHandler = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        _canvas = GameObject.Find("Canvas");
        _canvasScaler = _canvas.GetComponentInParent<CanvasScaler>();
        Vector2 tempReferenceResolution = _canvasScaler.referenceResolution;
        Vector2 actualResolution = new Vector2(Screen.width, Screen.height);

        float logWidth = actualResolution.x / tempReferenceResolution.x;
        float logHeight = actualResolution.y / tempReferenceResolution.y;

        // Reference 1080x1920, screen 540x960 and match 0.5 give ratios of 0.5 and 0.5, so
        // dpiScaler is 0.5 and a 10 px drag counts as 20.
        dpiScaler = Mathf.Lerp(logWidth, logHeight, _canvasScaler.matchWidthOrHeight);
        minSwipeDistX = Screen.width / 4;
        swipeDistanceBase = Screen.width / 90;



    }

    public virtual void FadeBlackIn()
	{
		blackOverlay.gameObject.SetActive(true);
		// The overlay is activated first so the tween to opaque is visible; FadeBlackOut leaves it
		// active at alpha 0.
		blackOverlay.DOColor(new Color(0, 0, 0, 1f), 1f).SetEase(Ease.InOutQuad);
	}

	public virtual void FadeBlackOut()
	{
		blackOverlay.DOColor(new Color(0, 0, 0, 0), 1f).SetEase(Ease.InOutQuad);
	}

    public virtual void DisableShakeScreen()
	{
	}

    void Update()
    {
        if (Input.GetKey("escape"))
        {
            Application.Quit();
        }

        // A sideways shake above 1.2 g on x opens the panel only if the firstTime preference
        // exists; otherwise the subclass hook runs.
        float absAcceleration = Mathf.Abs(Input.acceleration.x);

            if (absAcceleration > 1.2f)
            {
            if (PlayerPrefs.HasKey("firstTime"))
            {
                OpenBtm();
            }
            else
            {
                DisableShakeScreen();
            }
            }

        if (Input.GetKeyDown(KeyCode.R))
        {
            OpenBtm();
        }


        Ray ray;
        RaycastHit hit;

        // With two or more touches the ray follows the newest touch; otherwise it uses
        // Input.mousePosition.
        if (Input.touchCount < 2)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        }
        else
        {
            Touch touch = Input.touches[Input.touchCount - 1];
            ray = Camera.main.ScreenPointToRay(touch.position);
        }

        // Each touch that began this frame records the press point. Only when no UI element is
        // selected does it raycast up to 1000 units to find a 3D object and fire the mouse-down
        // hooks.
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.touches[i];

            TouchPhase phase = touch.phase;
            if (phase == TouchPhase.Began)
            {
                if (Input.touchCount > 0)
                {
                    lastPos = Input.GetTouch(0).position;
                }
                else
                {
                    lastPos = Input.mousePosition;
                }
                lastSelected = eventHandler.currentSelectedGameObject;
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                if (lastSelected)
                {

                }
                else
                {
                    if (Physics.Raycast(ray, out hit, 1000f))
                    {
                        MouseDownObj = hit.collider.gameObject;
                        MouseDownClicks(MouseDownObj);

                    }
                }
            }
        }

            // Repeats the press bookkeeping for mouse input, without the 3D raycast.
            if (Input.GetMouseButtonDown(0))
        {
            if (Input.touchCount > 0)
            {
                lastPos = Input.GetTouch(0).position;
            }
            else
            {
                lastPos = Input.mousePosition;
            }
            firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            
        }
            // After each delta, lastPos moves to the current pointer, so each frame passes only
            // that frame's movement.
            if (Input.GetMouseButton(0))
            {


            lastSelected = eventHandler.currentSelectedGameObject;
            if (lastSelected)
            {
                // Any nonzero delta marks a scroll, and on release that scroll suppresses both
                // clicks and swipes.
                if (lastSelected.CompareTag("DraggableVertical"))
                {
                    if (Input.touchCount > 0)
                    {
                        delta = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0) - lastPos;
                        }
                    else
                    {
                        delta = Input.mousePosition - lastPos;
                    }
                    
                    float yDifference = delta.y / dpiScaler;

                    Upscrolling(lastSelected, yDifference);
                    if(yDifference != 0)
                    {
                        isScrolling = true;
                    }
                    if (Input.touchCount > 0)
                    {
                        lastPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                    }
                    else
                    {
                        lastPos = Input.mousePosition;
                    }
                }

                // Both tag checks run, but an object has one tag, so at most one branch fires.
                if (lastSelected.CompareTag("DraggableHorizontal"))
                {
                    if (Input.touchCount > 0)
                    {
                        delta = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0) - lastPos;
                    }
                    else
                    {
                        delta = Input.mousePosition - lastPos;
                    }

                    float xDifference = delta.x / dpiScaler;


                    Sidescrolling(lastSelected, xDifference);
                    if (xDifference != 0)
                    {
                        isScrolling = true;
                    }
                    if (Input.touchCount > 0)
                    {
                        lastPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0);
                    }
                    else
                    {
                        lastPos = Input.mousePosition;
                    }
                }


            }
        }

        // A release after a scroll only ends the scroll and returns, skipping click and swipe
        // handling.
        if (Input.GetMouseButtonUp(0))
        {
            if (isScrolling)
            {
                StopScrolling();
                return;
            }
            else
            {

                // A selected UI object takes priority over a 3D press. With neither, Clicked gets
                // null so subclasses can react to a tap on nothing.
                lastSelected = eventHandler.currentSelectedGameObject;
                if (lastSelected)
                {
                    Clicked(eventHandler.currentSelectedGameObject);

                }
                else if (MouseDownObj)
                {
                   
                    // The mouse-up hooks fire for the pressed object even if the pointer moved off
                    // it, but Clicked fires only when the release ray hits that same object.
                    MouseUpClicks(MouseDownObj);
                   
                    if (Physics.Raycast(ray, out hit, 1000f))
                    {
                        GameObject objHit = hit.collider.gameObject;

                        if(MouseDownObj == objHit)
                        {
                            Clicked(objHit);
                        }
                    }
                    MouseDownObj = null;
                }
                else
                {
                    Clicked(null);
                }
            }

            



            // The swipe is measured from the last press to this release, and short ones end
            // handling here.
            secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
            if (currentSwipe.magnitude < minSwipeDistX)
            {
                return;
            }

            // After normalizing, a direction within 30 degrees of an axis (the other component
            // under 0.5) picks that swipe, and diagonals in between match none. For example, (0.6,
            // 0.8) fails every check.
            currentSwipe.Normalize();

            if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
            {
                SwipeUp();
            }
            if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
            {
                SwipeDown();
            }
            if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                SwipeLeft();
            }
            if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
            {
                SwipeRight();
            }
        }
    }
    /// <summary>
    /// The flag is cleared before the hook is called, so the hook runs once per scroll.
    /// </summary>
    protected virtual void StopScrolling()
    {
        lastPos = Vector3.zero;
        if (isScrolling)
        {
            isScrolling = false;
            ExtendedStopScrolling();
        }
        
    }

    public virtual void ExtendedStopScrolling() { }

    /// <summary>
    /// Only confirmBTM has built-in behaviour: it fades to black and loads the Splash scene after
    /// one second, the length of the fade. Every click, including null, also reaches
    /// ExtendedClicks.
    /// </summary>
    protected virtual void Clicked(GameObject clickedObj)
    {


            if (clickedObj != null)
            {

                switch (clickedObj.name)
                {
                    case "closeBTM":
                        break;
                    case "confirmBTM":
                        FadeBlackIn();
                    StartCoroutine("LoadMap");

                    break;

                }
            }
            ExtendedClicks(clickedObj);
            clickedObj = null;
    }

    private IEnumerator LoadMap()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Splash");
    }

    protected virtual void MouseDownClicks(GameObject clickedObj)
    {

        ExtendedMouseDownClicks (clickedObj);

    }

    protected virtual void MouseUpClicks(GameObject clickedObj)
    {
        ExtendedMouseUpClicks(clickedObj);
    }

    /// <summary>
    /// These subclass hooks are empty here; the protected wrappers call them.
    /// </summary>
    public virtual void ExtendedClicks (GameObject clickedObj) { }

    public virtual void ExtendedMouseDownClicks(GameObject clickedObj) { }

    public virtual void ExtendedMouseUpClicks(GameObject clickedObj) { }


    protected virtual void Upscrolling(GameObject obj, float yDifference)
    {

        ExtendedUpscrolling(obj, yDifference);

    }

    public virtual void ExtendedUpscrolling(GameObject obj, float yDifference) { }



    /// <summary>
    /// Feedback helpers scale an object up to 105% over 0.1 s and back to normal over 0.05 s.
    /// </summary>
    public virtual void ScaleMouseDown(GameObject clickedObj)
    {
        clickedObj.transform.DOScale(scaleVector, 0.1f).SetEase(Ease.OutQuad);
    }

    public virtual void normalMouseDown(GameObject clickedObj)
    {
        clickedObj.transform.DOScale(normalVector, 0.05f).SetEase(Ease.InQuad);
    }

    public virtual void SwipeRight()
    {

    }
    public virtual void SwipeLeft()
    {

    }
    public virtual void SwipeUp()
    {

    }
    public virtual void SwipeDown()
    {

    }

    protected virtual void Sidescrolling(GameObject obj, float xDifference)

    {
        ExtendedSideScrolling(obj, xDifference);
    }

    public virtual void ExtendedSideScrolling(GameObject obj, float xDifference) { }


    /// <summary>
    /// Slides the panel to y 0 and moves it back to y 200 after three seconds; each call starts its
    /// own timer.
    /// </summary>
    void OpenBtm()
    {
        BTM.rectTransform.DOAnchorPosY(0f, 0.25f).SetEase(Ease.InOutQuad);
        StartCoroutine(HideBtm());
    }

    IEnumerator HideBtm()
    {
        yield return new WaitForSeconds(3);
        BTM.rectTransform.DOAnchorPosY(200, 0.2f).SetEase(Ease.InOutQuad);
    }
}
