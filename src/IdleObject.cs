/*
 * A BaseObject subclass whose Start and Update do nothing.
 */
using UnityEngine;

public class IdleObject : BaseObject
{

    private void Start()
    {
       
    }

    private void Update()
    {
    }
}
