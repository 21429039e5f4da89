/*
 * Declares an empty Mecanim behaviour that adds nothing to its base.
 */
using UnityEngine;

public class BossMechanimBehaviour : MecanimBehaviour {
}
