/*
 * Holds one float movement amount for each of four directions.
 */
using UnityEngine;

public struct MoveDirection {
    public float right, left, front, back;
}
