/*
 * Switches an Animator's "Stop" and "Argu" bool parameters when this object enters tagged
 * triggers, then deactivates each trigger so it cannot fire again while inactive.
 */
using UnityEngine;

public class WifeHandler : MonoBehaviour
{
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Stop"))
        {
            anim.SetBool("Stop", true);

            other.gameObject.SetActive(false);

        }

        if (other.CompareTag("Argu"))
        {
            // Stop is cleared first so only Argu stays true.
            anim.SetBool("Stop", false);
            anim.SetBool("Argu", true);

            other.gameObject.SetActive(false);

        }

        if (other.CompareTag("A_Stop"))
        {
            // Reverses the Argu step, returning to Stop.
            anim.SetBool("Argu", false);
            anim.SetBool("Stop", true);

            other.gameObject.SetActive(false);

        }

    }   
}
