/*
 * Simulates one pipe segment in a grid. On each fixed step a non-source pipe takes the largest
 * outFlow among its four linked neighbours as its inflow and passes on 95% of it, less any leak,
 * so flow fades along a chain. Source pipes skip this and keep whatever outFlow they hold. About
 * once per leakUpdateTime seconds a random wear roll may start a leak, which grows and is reported
 * to the manager until FixLeak clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaterFlow : BaseScript {

    public WaterFlow right;
    public WaterFlow left;
    public WaterFlow up;
    public WaterFlow down;
    /// <summary>
    /// Holds the previous step's inflow, which the wear roll reads before it is updated.
    /// </summary>
    public int inFlow;
    public int outFlow;
    public bool source;
    public bool isLeaking;
    public Sprite normal;
    public Sprite leaking;
    public int leakingFlow;
    public SpriteRenderer renderer;
    public int pipeStrength;
    public bool unbreakable;
    public float timeSinceLastLeakUpdate;
    public float leakUpdateTime = 1f;
    public ParticleSystem leakingWater;
    public AudioClip mySound;
    public float volume = 4.5f;

    void Start () {
        isLeaking = false;
        renderer = GetComponent<SpriteRenderer> ();

        ParticleSystem[] allparticles = GetComponentsInChildren<ParticleSystem>();

        for (int i = 0; i < allparticles.Length; i++){
            // If several child systems carry the tag, the last one found is used.
            if(allparticles[i].gameObject.tag == "Leak"){
            leakingWater = allparticles[i];
            }
        }

        timeSinceLastLeakUpdate = 0;
        if(source) {
            if (leakingWater) {
				leakingWater.Clear ();
				leakingWater.Pause ();
            }
        }
    }

    void FixedUpdate () {
        if(!source) {
            timeSinceLastLeakUpdate += Time.fixedDeltaTime;
            int myIn = 0;
            int myOut = 0;
            if(right != null) {
                // The inflow is the largest neighbour output, not their sum.
                if(myIn < right.outFlow) { myIn = right.outFlow; }
            }
            if(left != null) {
                if(myIn < left.outFlow) { myIn = left.outFlow; }
            }
            if(up != null) {
                if(myIn < up.outFlow) { myIn = up.outFlow; }
            }
            if(down != null) {
                if(myIn < down.outFlow) { myIn = down.outFlow; }
            }

            if (timeSinceLastLeakUpdate > leakUpdateTime) {
                timeSinceLastLeakUpdate = 0;
                int rndWear = Random.Range (0, 12000);
				int rndFakeWear = Random.Range (0, 100);
				// With pipeStrength 12500 and inFlow 2000, any rndWear above 10500 starts a leak;
				// there is also a one-in-a-hundred chance regardless of wear.
				if (rndWear + inFlow > pipeStrength || rndFakeWear == 1) {
					StartLeaking ();
				}
				if (isLeaking) { leakingFlow += Random.Range(0, 100); }
				// With myIn 1900 the leak is capped at 950.
				if (leakingFlow > myIn/2) {
					leakingFlow = myIn/2;
				}

                Debug.Log("Add leaked water: "+leakingFlow);
                manager.AddLeakedWater(leakingFlow);
            }


            myOut = myIn;
            if (isLeaking) {
                myOut -= leakingFlow;
                if(myOut < 0) { myOut = 0; }

                // Leak particles only play once the pipe has had inflow.
                if(inFlow > 0) { leakingWater.Play(); }
                sound.PlaySound(sound.leak);
            } else {
				leakingWater.Pause ();
				leakingWater.Clear ();
            }
            // Each pipe passes on 95% of its inflow less any leak after integer division, e.g. 2000
            // becomes 1900.
            outFlow = myOut-myOut/20;
            inFlow = myIn;
        }
    }

    void StartLeaking () {
        if (isLeaking || unbreakable) {
            return;
        }
        sound.PlaySound(sound.waterflowing);
        renderer.sprite = leaking;
        isLeaking = true;
        // A new leak starts at 1000 and is clamped to half the inflow at the next leak check.
        leakingFlow = 1000;
    }

    public void FixLeak () {
        isLeaking = false;
        leakingFlow = 0;
        renderer.sprite = normal;
        sound.PlaySound(sound.waterfade);
    }
}
