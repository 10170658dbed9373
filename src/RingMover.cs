/*
 * Handles the player's control of the Donut object, the chosen bird's look and calls, and the
 * running score. Start shows the bird and ring picked in PlayerPrefs and gives the bird its shaded
 * material. The first press through buttontouch starts the game: it switches the bird to its
 * transparent material, sets the rope moving and starts the score and tree loops. While the button
 * is held, Update compares the pointer's world position between frames, and decidemovment nudges
 * Donut sideways within limits while also clearing the left or right move tutorial. State is
 * shared with ropetouch and GameManager through static flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RingMover : MonoBehaviour
{

    public static RingMover rm = null;
    /// <summary>
    /// The first instance becomes rm; later instances leave it unchanged.
    /// </summary>
    private void Awake()
    {
        if (rm == null)
        {
            rm = this;
        }
    }
    public bool touch;
    /// <summary>
    /// Static so RePositionRope can read it. It is set to true by the first press of buttontouch.
    /// </summary>
    public static bool firstlevelstarter;
    public static int score;
    public GameObject Mainrope;
    public Text failscoretxt, completescoretxt;
    /// <summary>
    /// Seconds between score points, set to 0.5 in Start.
    /// </summary>
    public static float scoreIncTimer;
    public static int count;
    private int birdno, ringno;
    public GameObject[] birds, rings, birdsanim;
    public Material[] shadedColor, transparentColor;
    public GameObject hand, point;
    private int levelno;
    public GameObject tree;
    public GameObject btn1, btn2;
    public static bool LM;
    public static bool RM;
    public GameObject touchtutorial;
    public GameObject touchbtn, handmovleft;
    public GameObject touchtutorial1, handmoveright;
    public GameObject textpanel;
    public Text tutorialtxt;
    private bool isswipe;
    public Camera mainCamera;
    private Vector3 beginTargetPos = Vector3.zero;
    private Vector3 endPos = Vector3.zero;
    public static bool left, right;
    public GameObject Donut;
    public float upperlimit, lowerlimit;
    /// <summary>
    /// startposx is Donut's x at Start. posxDiff is its current offset from there, which is checked
    /// against lowerlimit and upperlimit.
    /// </summary>
    private float startposx, posxDiff;
    private int isOnce = 1;

    private void Start()
    {
        LM = false;
        RM = false;
        // Recorded before any movement, so the limits are relative to the starting position.
        startposx = Donut.transform.position.x;
        Time.timeScale = 1;
        scoreIncTimer = 0.5f;
        touch = false;

        // Only level 1 resets the static starter flag. Static fields keep their values across
        // scene loads, so other levels keep the earlier value.
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            firstlevelstarter = false;
        }
        

        levelno = PlayerPrefs.GetInt("levelno");
        birdno = PlayerPrefs.GetInt("birdIndex");
        ringno = PlayerPrefs.GetInt("ringIndex");
        // Indices come straight from PlayerPrefs, so they must lie within the birds and rings
        // arrays.
        birds[birdno].SetActive(true);
        rings[ringno].SetActive(true);

        turnShaded();
    }
    private void Update()
    {
        if (touch && !ropetouch.isfail)
        {
            // Input.touchCount is never negative, so this records the pointer each frame while the
            // button is held and the run has not failed.
            if(Input.touchCount >= 0 || ropetouch.LeftMove || ropetouch.rightMove)
            {
                // A depth equal to minus the camera's z puts the point on the z = 0 plane when the
                // camera sits on negative z facing +z.
                beginTargetPos = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
                    Input.mousePosition.y, -mainCamera.transform.position.z));
                isswipe = true;
            }
            if (isswipe)
            {
                UpdateTargeting();
            }
        }
    }
    /// <summary>
    /// Every press sets touch, but the setup inside runs only on the first press, guarded by
    /// GameManager.gamestarted.
    /// </summary>
    public void buttontouch()
    {
        touch = true;
        firstlevelstarter = true;
        hand.SetActive(false);
        point.SetActive(false);
        if (!GameManager.gamestarted)
        {
            StartCoroutine(newanim());
            turnTransparent();
            ropetouch.shouldRopeMove = true;
            GameManager.instance.coinplusbtn.SetActive(false);
            StartCoroutine(scoreAddition());
            GameManager.gamestarted = true;
        }
    }
    /// <summary>
    /// Restarts the tree tween, then starts a new copy of itself after 15 s, so it repeats as long
    /// as this object runs coroutines.
    /// </summary>
    IEnumerator newanim()
    {
        tree.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart();

        yield return new WaitForSeconds(15f);

        StartCoroutine(newanim());
    }
    public void buttonrelease()
    {
        touch = false;
    }
    /// <summary>
    /// Adds one point every scoreIncTimer seconds while the run has neither failed nor completed,
    /// e.g. 10 s at 0.5 gives 20 points. It reschedules itself in every case.
    /// </summary>
    IEnumerator scoreAddition()
    {
        yield return new WaitForSeconds(scoreIncTimer);
        if(!ropetouch.isfail && !ropetouch.iscomplete)
        {
            score++;
            failscoretxt.text = score.ToString();
            completescoretxt.text = score.ToString();
        }

        StartCoroutine(scoreAddition());
    }
    /// <summary>
    /// Bird 0 plays BirdMovement with eagle calls, 1 hummingbird, 2 sparrow and 3 parrot. Calls
    /// start only when othersound.slidval is above zero and the run has neither failed nor
    /// completed.
    /// </summary>
    public void turnShaded()
    {
        birds[birdno].GetComponent<SkinnedMeshRenderer>().material = shadedColor[birdno];
        switch (birdno)
        {
            case 0:
                birdsanim[birdno].GetComponent<Animation>().Play("BirdMovement");
                if(othersound.slidval > 0)
                {
                    if(ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecE());
                    }
                }
                break;
            case 1:
                birdsanim[birdno].GetComponent<Animation>().Play("Standing");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecH());
                    }
                }
                break;
            case 2:
                birdsanim[birdno].GetComponent<Animation>().Play("Standing");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecpS());
                    }
                }
                break;
            case 3:
                birdsanim[birdno].GetComponent<Animation>().Play("Standing");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecp());
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Uses the same bird-to-sound mapping as turnShaded, but stops the idle clip and plays Flying.
    /// </summary>
    public void turnTransparent()
    {
        birds[birdno].GetComponent<SkinnedMeshRenderer>().material = transparentColor[birdno];
        switch (birdno)
        {
            case 0:
                birdsanim[birdno].GetComponent<Animation>().Stop("BirdMovement");
                birdsanim[birdno].GetComponent<Animation>().Play("Flying");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecE());
                    }
                }
                break;
            case 1:
                birdsanim[birdno].GetComponent<Animation>().Stop("Standing");
                birdsanim[birdno].GetComponent<Animation>().Play("Flying");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecH());
                    }
                }
                break;
            case 2:
                birdsanim[birdno].GetComponent<Animation>().Stop("Standing");
                birdsanim[birdno].GetComponent<Animation>().Play("Flying");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecpS());
                    }
                }
                break;
            case 3:
                birdsanim[birdno].GetComponent<Animation>().Stop("Standing");
                birdsanim[birdno].GetComponent<Animation>().Play("Flying");
                if (othersound.slidval > 0)
                {
                    if (ropetouch.isfail == false && ropetouch.iscomplete == false)
                    {
                        StartCoroutine(afterfivesecp());
                    }

                }
                break;
        }
    }

    /// <summary>
    /// Each cycle lasts 6 s, with 3 s of silence and then 3 s of the call. A new cycle starts only
    /// while the run has neither failed nor completed.
    /// </summary>
    public IEnumerator afterfivesecp()
    {
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.PlaySound(SoundGame.parrot);
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.StopSound(SoundGame.parrot);
        if (ropetouch.isfail == false && ropetouch.iscomplete == false)
        {
            StartCoroutine(afterfivesecp());
        }
    }
    public IEnumerator afterfivesecE()
    {
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.PlaySound(SoundGame.eagle);
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.StopSound(SoundGame.eagle);
        if (ropetouch.isfail == false && ropetouch.iscomplete == false)
        {
            StartCoroutine(afterfivesecE());

        }
    }
    public IEnumerator afterfivesecH()
    {
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.PlaySound(SoundGame.hummingbird);
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.StopSound(SoundGame.hummingbird);
        if (ropetouch.isfail == false && ropetouch.iscomplete == false)
        {
            StartCoroutine(afterfivesecH());

        }
    }
    public IEnumerator afterfivesecpS()
    {
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.PlaySound(SoundGame.sparrow);
        yield return new WaitForSeconds(3f);
        SoundMenager.Singlton.StopSound(SoundGame.sparrow);
        if (ropetouch.isfail == false && ropetouch.iscomplete == false)
        {
            StartCoroutine(afterfivesecpS());

        }
    }
    private void UpdateTargeting()
    {
        // decidemovment runs before endPos is refreshed, so it compares this frame's pointer in
        // beginTargetPos with the position stored last frame.
        decidemovment();
        endPos = mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -mainCamera.transform.position.z));
        
    }

    public void decidemovment()
    {
        posxDiff = Donut.transform.position.x - startposx;
        float distanceY = beginTargetPos.y - endPos.y;
        float distanceX = beginTargetPos.x - endPos.x;

        // Absolute values are taken so that only mostly horizontal pointer motion can move Donut.
        if (distanceX < 0)
        {
            distanceX = -1 * distanceX;
        }
        if (distanceY < 0)
        {
            distanceY = -1 * distanceY;
        }

        if (distanceX > distanceY)
        {
            // Example: last frame x 1.0, now 0.9. The gap of 0.1 exceeds 0.00065, so Donut shifts
            // 0.01 toward negative x while posxDiff stays above lowerlimit. Smaller changes do
            // nothing.
            if (endPos.x > beginTargetPos.x)
            {
                right = true;
                if (posxDiff > lowerlimit && endPos.x - beginTargetPos.x > 0.00065f)
                {
                    Donut.transform.position = Donut.transform.position + new Vector3(-0.01f, 0, 0);
                }

                // During the left-move tutorial, the first qualifying move hides the tutorial and
                // hand, shows the touch button and sets the rope moving.
                if (ropetouch.LeftMove == true && endPos.x - beginTargetPos.x > 0.00065f)
                {
                    touchtutorial.SetActive(false);
                    touchbtn.SetActive(true);
                    ropetouch.shouldRopeMove = true;
                    handmovleft.SetActive(false);
                    touch = true;
                    ropetouch.LeftMove = false;
                }
            }
            else if (endPos.x < beginTargetPos.x)
            {
                // Mirror case: the pointer moved to larger x, and Donut moves +0.01 while its
                // offset stays under upperlimit.
                left = true;
                if (posxDiff < upperlimit && beginTargetPos.x - endPos.x > 0.00065f)
                {
                    
                    Donut.transform.position = Donut.transform.position + new Vector3(0.01f, 0, 0);
                }
                if (ropetouch.rightMove == true && beginTargetPos.x - endPos.x > 0.00065f)
                {
                    touchtutorial1.SetActive(false);
                    touchbtn.SetActive(true);
                    ropetouch.shouldRopeMove = true;
                    handmoveright.SetActive(false);
                    ropetouch.rightMove = false;
                    // This adds a second 0.01 nudge in the same frame as the step above, within the
                    // same limit.
                    if (Donut.transform.position.x - startposx < upperlimit)
                    {
                        Donut.transform.position = Donut.transform.position + new Vector3(0.01f, 0, 0);
                    }
                }
            }
        }
        // The value is zeroed here but refilled by UpdateTargeting right after, so the zero is
        // only seen if other code calls decidemovment.
        endPos = Vector3.zero;
    }

}
