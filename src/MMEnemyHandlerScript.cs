/*
 * Turns this enemy toward targetObj each frame while the Animator's isFire flag is set, and
 * IsTriggerFire sets that flag and shows or hides the muzzle together.
 */
using UnityEngine;

public class MMEnemyHandlerScript : MonoBehaviour
{
    private Animator anim;
    public GameObject enemyMuzzle;
    public AudioClip enemyBulletSFX;
    public GameObject targetObj;
    public int speed = 5;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if(anim.GetBool("isFire")){
            var rot = Quaternion.LookRotation(targetObj.transform.position - transform.position);
            // The Slerp factor speed*deltaTime (for example 5*0.02 = 0.1) covers a tenth of the
            // remaining angle each frame, so the turn eases in.
            transform.rotation = Quaternion.Slerp(transform.rotation, rot, speed * Time.deltaTime);
        }
    }

    public void IsTriggerFire(bool toSet){
        if(toSet){
            enemyMuzzle.SetActive(true);
        }else{
            enemyMuzzle.SetActive(false);
        }
        anim.SetBool("isFire", toSet);
    }

    public void TriggerEnemyBulletSFX(){
        MMSoundHandler.Instance.source.PlayOneShot(enemyBulletSFX);
    }
}
