/*
 * Arrow subclass that adds nothing and keeps all of Arrow's flight and hit behaviour.
 */
using UnityEngine;

public class PowerArrow : Arrow
{
    
}
