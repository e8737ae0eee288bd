/*
 * Marks a pooled object with its BowType.
 */
using UnityEngine;

public class BowID : PoolType<BowType>
{
}
