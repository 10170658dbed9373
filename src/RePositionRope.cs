/*
 * Builds an endless track out of pooled rope segments and scatters pooled pickups and hazards
 * along it. Start reads the level number from PlayerPrefs. It picks the straight-rope pool for
 * levels 1 and 2 and the random pool otherwise, attaches one segment to MainRope, then places
 * diamonds, power, health and spikes relative to that segment's anchor points. When a segment's
 * end collider reaches this object's trigger, the segment goes back to its pool, a new one is
 * chained on, and fresh items are placed. Items come back to their pools through the trigger or
 * the public Add methods, and Update shows compCube once enough moving time has passed outside
 * endless mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class RePositionRope : MonoBehaviour
{
    public GameObject easyRopes, MainRope, diamondsParent, PowerParent, HealthParent, SpikeParent, compCube, Straightropes;
    public GameObject randmRope;
    public GameObject strRope;
    public GameObject cheery;
    public GameObject health;
    public Transform endingRopePos, midPoint, leftPoint, rightPoint, LSpikePos, RSpikePos;

    /// <summary>
    /// Pools of inactive segments. A segment is removed while it is attached to MainRope and added
    /// back when the trigger recycles it.
    /// </summary>
    public List<Transform> allFreeRopes = new List<Transform>();
    public List<Transform> allStraightRopes = new List<Transform>();
    /// <summary>
    /// Pools of inactive items. Placement only reads entries 0 and 1, so each pool needs enough
    /// entries for the count drawn, or indexing throws.
    /// </summary>
    public List<Transform> allDiamonds = new List<Transform>(), allHealth = new List<Transform>(), allSpike = new List<Transform>(), allPower = new List<Transform>();

    /// <summary>
    /// Advances at twice real time while the rope moves and is compared against levelTime in
    /// Update.
    /// </summary>
    public float timer;
    /// <summary>
    /// recycledRopes counts how many segments have been recycled. Power and health are only placed
    /// on every second one.
    /// </summary>
    private int ropeno, diamondCount, PowerCount, HealthCount, SpikeCount, recycledRopes;
    /// <summary>
    /// Indexed by the saved level number, so it needs an entry for every level number that can be
    /// stored.
    /// </summary>
    public int[] allLevelTime;
    private int levelTime, levelno;
    public Mesh coinMesh, Branchmesh, presentCoinMesh;
    private Material presentCoinMat, presentps;
    public Material coinMat, branchMat, coinpglow, branchglow;
    public GameObject[] allCoinsAtSTart;
    
    /// <summary>
    /// Segment most recently attached. Its children 0, 3, 4 and 5 supply the end, left, mid and
    /// right anchors.
    /// </summary>
    private Transform temprope;
    /// <summary>
    /// Counts health items placed by the capped branches. Once it reaches 2, no further health is
    /// placed outside endless mode.
    /// </summary>
    private int healthinlevelcount;

    private void Start()
    {
        healthinlevelcount = 0;
        levelno = PlayerPrefs.GetInt("levelno");
        // Gathered before the pools are deactivated below. FindGameObjectsWithTag returns only
        // active objects, so this holds the diamonds visible at this moment, which then get the
        // same mesh swap.
        allCoinsAtSTart = GameObject.FindGameObjectsWithTag("Diamond");

        // Levels 1 and 2 use the straight-rope pool. Every other level uses the random pool.
        if(PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2)
        {
            strRope.SetActive(true);
            randmRope.SetActive(false);
            findStraightRopes();
        }
        else
        {
            randmRope.SetActive(true);
            strRope.SetActive(false);
            findRopes();
        }
        
        // Must follow the rope setup. Diamonds use endingRopePos and the others use midPoint,
        // rightPoint and leftPoint, which shiftEndingPoint has just set.
        findDiamonds();
        findPower();
        findHealth();
        findSpike();
        // Index is the saved level number, e.g. level 3 reads allLevelTime[3].
        levelTime = allLevelTime[levelno];

        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            cheery.SetActive(true);
            health.SetActive(true);
        }
    }
    public void Update()
    {
        if(GameManager.isendless == false)
        {
            if (RingMover.firstlevelstarter == true && ropetouch.shouldRopeMove == true)
            {
                // The doubled delta means timer reaches levelTime after half that many seconds of
                // rope movement, e.g. a levelTime of 60 is hit after 30 s.
                timer = timer + Time.deltaTime * 2;
                // Once past the limit this runs every frame, so compCube is re-parented and
                // activated repeatedly; it then travels with MainRope.
                if (timer >= levelTime)
                {
                    compCube.transform.SetParent(MainRope.transform);
                    compCube.SetActive(true);
                }
            }
        }
    }

    void findRopes()
    {
        // Every child of easyRopes becomes a pooled, hidden segment before one is drawn.
        foreach(Transform trans in easyRopes.transform)
        {
            allFreeRopes.Add(trans);
            trans.gameObject.SetActive(false);
        }
        findRandomRopes();
    }
    void findStraightRopes()
    {
        foreach (Transform trans in Straightropes.transform)
        {
            allStraightRopes.Add(trans);
            trans.gameObject.SetActive(false);
        }
        findRandomRopes();
    }
    void findRandomRopes()
    {
        
        if(PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2)
        {
            // Levels 1 and 2 take the first straight segment in the pool. Recycled segments are
            // appended at the end, so segments come back in the order they were used.
            temprope = allStraightRopes[0];
        }
        else
        {
            ropeno = Random.Range(0, allFreeRopes.Count - 1);
            temprope = allFreeRopes[ropeno];
        }
        
        temprope.gameObject.SetActive(true);
        reposRopePart();
    }
    /// <summary>
    /// The new segment is placed at the current ending position before the ending point moves to
    /// its far end, so segments chain end to end.
    /// </summary>
    void reposRopePart()
    {
        temprope.SetParent(MainRope.transform);
        temprope.position = endingRopePos.position;
        shiftEndingPoint();
    }
    void shiftEndingPoint()
    {
        // Child 0 marks the far end, where the next segment and the diamonds are placed.
        endingRopePos.position = temprope.GetChild(0).position;

        temprope.SetParent(MainRope.transform);
        // Children 4, 3 and 5 feed midPoint, leftPoint and rightPoint, which power, spikes and
        // health use respectively.
        midPoint.position = temprope.GetChild(4).position;
        leftPoint.position = temprope.GetChild(3).position;
        rightPoint.position = temprope.GetChild(5).position;

        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2)
        {
            // Removing the segment keeps it from being drawn again until the trigger returns it.
            allStraightRopes.Remove(temprope);
        }
        else
        {
            allFreeRopes.Remove(temprope);
        }
    }
    void findDiamonds()
    {
        foreach (Transform trans in diamondsParent.transform)
        {
            allDiamonds.Add(trans);
            trans.gameObject.SetActive(false);
        }

        // Endless mode shows coins and other modes show branches. The glow material goes on the
        // root Renderer, while the mesh and main material go on child 0.
        if(GameManager.isendless == true)
        {
            presentCoinMat = coinMat;
            presentCoinMesh = coinMesh;
            presentps = coinpglow;
        }
        else
        {
            presentps = branchglow;
            presentCoinMat = branchMat;
            presentCoinMesh = Branchmesh;
        }
        


        for (int d =0; d <= allDiamonds.Count-1; d++)
        {
            allDiamonds[d].GetChild(0).GetComponent<MeshFilter>().mesh = presentCoinMesh;
            allDiamonds[d].GetChild(0).GetComponent<MeshRenderer>().material = presentCoinMat;
            allDiamonds[d].GetComponent<Renderer>().material = presentps;
        }

        // Diamonds already in the scene get the same look as the pooled ones.
        foreach (GameObject trans1 in allCoinsAtSTart)
        {
            trans1.transform.GetChild(0).GetComponent<MeshFilter>().mesh = presentCoinMesh;
            trans1.transform.GetChild(0).GetComponent<MeshRenderer>().material = presentCoinMat;
            trans1.GetComponent<Renderer>().material = presentps;
        }
        findRandomDiamondPos();
    }
    void findRandomDiamondPos()
    {
        if(GameManager.isendless==true)
        {
            // The int form of Random.Range excludes the upper bound, so endless mode gives 1, 2 or
            // 3 and other modes give 1 or 2. A count of 1 places the left diamond, 2 the right one
            // and 3 both, each 0.19 units from the new end.
            diamondCount = Random.Range(1, 4);
        }
        else
        {
            diamondCount = Random.Range(1, 3);
        }
        


        if(diamondCount == 1 || diamondCount == 3)
        {
            // When both are placed, the second call reads index 1 after index 0 has been removed,
            // so it takes the entry that was third in the pool.
            MoveDiamondsLeftRight(allDiamonds[0], endingRopePos.position + new Vector3(-0.19f, 0, 0) );
        }
        if(diamondCount == 2 || diamondCount == 3)
        {
            MoveDiamondsLeftRight(allDiamonds[1], endingRopePos.position + new Vector3(0.19f, 0, 0));
        }
    }
    void MoveDiamondsLeftRight(Transform DiamondToMove, Vector3 Temppos)
    {
        // Parenting to MainRope makes the item move with the rope. Removing it from the pool marks
        // it as in use until it returns through the trigger or diamondAdd.
        DiamondToMove.SetParent(MainRope.transform);
        DiamondToMove.gameObject.SetActive(true);
        DiamondToMove.position = Temppos;
        allDiamonds.Remove(DiamondToMove);
    }



    //Power time
    void findPower()
    {
        foreach (Transform trans in PowerParent.transform)
        {
            allPower.Add(trans);
            trans.gameObject.SetActive(false);
        }
        findRandomPowerPos();
    }
    void findRandomPowerPos()
    {
        // Draws 1 or 2, so exactly one booster is placed, 0.17 units left or right of the
        // segment's midpoint.
        PowerCount = Random.Range(1, 3);
        if (PowerCount == 1 || PowerCount == 3)
        {
            MovePowerLeftRight(allPower[0], midPoint.position + new Vector3(-0.17f, 0, 0));
        }
        if (PowerCount == 2 || PowerCount == 3)
        {
            MovePowerLeftRight(allPower[1], midPoint.position + new Vector3(0.17f, 0, 0));
        }
    }
    void MovePowerLeftRight(Transform PowerToMove, Vector3 Temppos)
    {
        PowerToMove.SetParent(MainRope.transform);
        PowerToMove.gameObject.SetActive(true);
        PowerToMove.position = Temppos;
        allPower.Remove(PowerToMove);
    }
    //Power Complete












    //Health time
    void findHealth()
    {
        foreach (Transform trans in HealthParent.transform)
        {
            allHealth.Add(trans);
            trans.gameObject.SetActive(false);
        }
        findRandomHealthPos();
    }
    void findRandomHealthPos()
    {
        // Draws 1 or 2 and places one health item 0.15 units to either side of rightPoint, subject
        // to the cap held in healthinlevelcount.
        HealthCount = Random.Range(1, 3);
        if (HealthCount == 1 || HealthCount == 3)
        {
            if(healthinlevelcount <= 1 && GameManager.isendless == false)
            {
                MoveHealthLeftRight(allHealth[0], rightPoint.position + new Vector3(-0.15f, 0, 0));
                healthinlevelcount++;
            }
            else if (GameManager.isendless == true)
            {
                MoveHealthLeftRight(allHealth[0], rightPoint.position + new Vector3(-0.15f, 0, 0));
            }
        }
        if (HealthCount == 2 || HealthCount == 3)
        {
            if(healthinlevelcount <= 1)
            {
                MoveHealthLeftRight(allHealth[1], rightPoint.position + new Vector3(0.15f, 0, 0));
                healthinlevelcount++;
            }
            else if(GameManager.isendless == true)
            {
                MoveHealthLeftRight(allHealth[1], rightPoint.position + new Vector3(0.15f, 0, 0));
            }
        }
    }
    void MoveHealthLeftRight(Transform HealthToMove, Vector3 Temppos)
    {
        HealthToMove.SetParent(MainRope.transform);
        HealthToMove.gameObject.SetActive(true);
        HealthToMove.position = Temppos;
        allHealth.Remove(HealthToMove);
    }
    //Health complete





    //Spike time
    void findSpike()
    {
        foreach (Transform trans in SpikeParent.transform)
        {
            allSpike.Add(trans);
            trans.gameObject.SetActive(false);
        }
        findRandomSpikePos();
    }
    void findRandomSpikePos()
    {
        // Outside endless mode the spike count follows difficulty. Level 0 places none, level 1
        // draws 1 or 2 (one spike) and level 2 draws 1 to 3 (one or both).
        if(GameManager.isendless == true)
        {
            SpikeCount = Random.Range(1, 3);
        }
        else
        {
            if(GameManager.difficultyLevel == 0)
            {
                SpikeCount = 0;
            }
            else if(GameManager.difficultyLevel == 1)
            {
                SpikeCount = Random.Range(1, 3);
            }
            else if(GameManager.difficultyLevel == 2)
            {
                SpikeCount = Random.Range(1, 4);
            }
        }

        if (SpikeCount == 1 || SpikeCount == 3)
        {
            // Both spikes go to leftPoint. Only the rotation, copied from LSpikePos or RSpikePos,
            // tells them apart.
            allSpike[0].rotation = LSpikePos.rotation;
            MoveSpikeLeftRight(allSpike[0], leftPoint.position);
        }
        if (SpikeCount == 2 || SpikeCount == 3)
        {
            allSpike[1].rotation = RSpikePos.rotation;
            MoveSpikeLeftRight(allSpike[1], leftPoint.position);
        }
    }
    void MoveSpikeLeftRight(Transform SpikeToMove, Vector3 Temppos)
    {
        SpikeToMove.SetParent(MainRope.transform);
        SpikeToMove.gameObject.SetActive(true);
        SpikeToMove.position = Temppos;
        allSpike.Remove(SpikeToMove);
    }
    //Spike complete









    public void OnTriggerEnter(Collider col)
    {
        // The collider sits on a child of the segment, so its parent is the segment that goes back
        // to the pool.
        if (col.tag == "ropeEnders")
        {
            if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 2)
            {
                col.transform.parent.SetParent(Straightropes.transform);
                col.transform.parent.gameObject.SetActive(false);
                allStraightRopes.Add(col.transform.parent);
            }
            else
            {
                col.transform.parent.SetParent(easyRopes.transform);
                col.transform.parent.gameObject.SetActive(false);
                allFreeRopes.Add(col.transform.parent);
            }
                     
            // A new segment is chained on first, so the items placed below use that segment's
            // anchors.
            findRandomRopes();
            recycledRopes++;
            findRandomDiamondPos();
            findRandomSpikePos();
            // E.g. a recycledRopes value of 1 skips power and health, while 2 places both.
            if(recycledRopes % 2 == 0)
            {
                findRandomPowerPos();
            }
            if (recycledRopes % 2 == 0)
            {
                findRandomHealthPos();
            }
        }
        // Items reaching this trigger are re-parented, hidden and pooled again, the same path the
        // public Add methods take.
        if (col.tag == "Diamond")
        {
            col.transform.SetParent(diamondsParent.transform);
            col.gameObject.SetActive(false);
            allDiamonds.Add(col.transform);
            
        }
        if (col.tag == "HealthIncrease")
        {
            col.transform.SetParent(HealthParent.transform);
            col.gameObject.SetActive(false);
            allHealth.Add(col.transform);
            
        }
        if (col.tag == "SpeedBoster")
        {
            col.transform.SetParent(PowerParent.transform);
            col.gameObject.SetActive(false);
            allPower.Add(col.transform);
            
        }
        if (col.tag == "Spike")
        {
            col.transform.SetParent(SpikeParent.transform);
            col.gameObject.SetActive(false);
            allSpike.Add(col.transform);
        }
    }
    /// <summary>
    /// Same return path as the trigger. A diamond added twice appears twice in the pool, since List
    /// allows duplicates.
    /// </summary>
    public void diamondAdd(GameObject diamonds)
    {
        diamonds.transform.SetParent(diamondsParent.transform);
        diamonds.SetActive(false);
        allDiamonds.Add(diamonds.transform);
    }
    public void PowerAdd(GameObject power)
    {
        power.transform.SetParent(PowerParent.transform);
        power.SetActive(false);
        allPower.Add(power.transform);
    }
    public void HealthAdd(GameObject health)
    {
        health.transform.SetParent(HealthParent.transform);
        health.SetActive(false);
        allHealth.Add(health.transform);
    }
    public void spikeAdd(GameObject spike)
    {
        spike.transform.SetParent(SpikeParent.transform);
        spike.SetActive(false);
        allSpike.Add(spike.transform);
    }
}
