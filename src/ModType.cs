/*
 * Mode tag given to a Growth; the example data uses Multiply.
 */
using UnityEngine;

public enum ModType
{
    Flat,
    Multiply
}
