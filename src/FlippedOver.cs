/*
 * Every 3 seconds, if the world z rotation is between 150 and 220 degrees, tweens a further 180
 * degrees around local z over half a second; for example, 180 becomes 360.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class FlippedOver : MonoBehaviour {

    IEnumerator Start()
    {
        while (true)
        {
            yield return new WaitForSeconds(3);
            if (transform.eulerAngles.z > 150)
            {
                if (transform.eulerAngles.z < 220)
                {
                    transform.DOLocalRotate(new Vector3(0, 0, 180), .5f, RotateMode.LocalAxisAdd);
                }
            }
        }
    }


 
}
