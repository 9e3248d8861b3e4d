/*
 * Declares a subclass of GenericEnemy that adds nothing and inherits all its behavior unchanged.
 */
using UnityEngine;

public class Enemy5 : GenericEnemy
{
}
