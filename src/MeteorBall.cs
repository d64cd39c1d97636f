/*
 * A Ball subtype with no members of its own; Ball supplies all of its behaviour.
 */
using UnityEngine;

public class MeteorBall : Ball
{

}
