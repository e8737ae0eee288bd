/*
 * Collects tag name strings, each spelled as its field name. UICoinPos is a compile-time const,
 * while the rest are static readonly, so only it can be used where a constant is required.
 */
using UnityEngine;

public class TAGS 
{
    public const string UICoinPos = "UICoinPos";

    public static readonly string Room = "Room";
    public static readonly string Arrow = "Arrow";
	public static readonly string Stone = "Stone";
	public static readonly string MidStone = "MidStone";
	public static readonly string PlayerA = "PlayerA";
	public static readonly string PlayerB = "PlayerB";
	public static readonly string Enemy = "Enemy";
	internal static readonly string DeadObject = "DeadObject";
    internal static readonly string Obstacle = "Obstacle";
    internal static readonly string Star = "Star";

}
