/*
 * Runs a boss death. Update watches the linked HealthScript, and once health reaches zero it
 * disables the capsule collider and fires the Animator's Die trigger. StartDissolving then lowers
 * the material's _Progress from 1 toward 0, and OnDisable sets it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using TacticalAI;
using UnityEngine;


public class RoboticBossWrapper : MonoBehaviour
{

    public Material m_;
    public bool isDie;

    bool isOnce = false;
    public CapsuleCollider capsuleCol;

    public GameObject enemyController;

    HealthScript enemyHealthScript;


    void Start()
    {
        m_.SetFloat("_Progress", 1f);

        // Getting enemy health script...
        enemyHealthScript = enemyController.GetComponent<HealthScript>();
    }

    public void Update()
    {
        // isOnce keeps the trigger from firing again on each later frame while health stays at or
        // below zero.
        if(enemyHealthScript.health <= 0  &&  !isOnce)
        {
            capsuleCol.enabled = false;

            this.GetComponent<Animator>().enabled = true;
            this.GetComponent<Animator>().SetTrigger("Die");
            isOnce = true;
        }

       
    }


    public void StartDissolving()
    {
        StartCoroutine(DisolvingBoss());
    }


    IEnumerator DisolvingBoss()
    {
        for (int i = 0; ; i++)
        {
            if(m_.GetFloat("_Progress") <= 0)
            {
                break;
            }

            print("Disolving");
            // Each step waits 0.01 s and then subtracts 0.01, so starting from 1 it takes about
            // 100 steps, each lasting at least one frame.
            yield return new WaitForSeconds(0.01f);

            m_.SetFloat("_Progress", m_.GetFloat("_Progress") - 0.01f);

            if(m_.GetFloat("_Progress") < 0)
            {
                break;
            }

        }
    }




    private void OnDisable()
    {
        m_.SetFloat("_Progress", 1);
    }
}
