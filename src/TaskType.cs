/// <summary>
/// Task kinds, grouped by prefix P_, C_ and M_, numbered 0 to 12 in order.
/// </summary>
public enum TaskType {
	P_CREDITMAGNET,
	P_RANGERWINGS,
	P_HEALTHGEL,
	P_RANGERSHIELD,
	P_PSYCHEGEL,
	C_COINS,
	C_GEMS,
	M_SLIDE,
	M_RUNDISTANCE,
	M_JUMP,
	KILL_DRONES,
	DODGE_URSA,
	RIVIVE
}
