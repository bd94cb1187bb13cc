/*
 * Lists the player actions a controller implements, from movement to pause toggling.
 */
using UnityEngine;

public interface IControl
{
    void move();
    void jump();
    void interact();
    void dismantle();
    void respawn();
    void pause();
    void pauseOff();
}
