/*
 * Takes a memory back like GiveMemory, but its hand-over event does nothing, so no sound plays.
 */
using UnityEngine;

public class GiveMemoryBackRobot1 : GiveMemory
{
    public override void triggerEvent()
    {
       
    }
}
