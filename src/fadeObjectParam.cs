/*
 * Declares two enums whose values name fade phases and coordinate-axis combinations.
 */
using UnityEngine;

public enum FadeInOutStatus
{
    In, Out, InOut, In_OutAfterCollision, InAfterCollision, OutAfterCollision, InOutAfterCollision
}

public enum RandomMoveCoordinates
{
    None, XY, XZ, YZ, XYZ
}
