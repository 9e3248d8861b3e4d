/*
 * Enemy type that adds nothing to GenericEnemy's inherited behaviour.
 */
using UnityEngine;

public class Enemy3 : GenericEnemy
{
}
