/*
 * Enumerations for AI replay and stuck states, bumper damage and nodes, damage and engine sounds,
 * volume groups, driver kinds, car stages and types, wheels and customization parts. Many end in a
 * qty-style member whose value equals the number of members before it, so it can size arrays or
 * bound loops. Members at -1, such as car_current, stage_current and None, lie outside that
 * 0-based range.
 */
using UnityEngine;

public enum eAIState
{
	state_none = 0,
	state_replaying,
	state_replaystuck,
	state_replaying_evade,
	state_morphreplay,
	state_end,
	state_qty,
}

public enum eAIStuckState
{
	None = 0,
	FindPath,
	qty,
}

public enum eBumperState
{
	None = 0,
	DamagedLeft,
	DamagedRight,
	BrokenDelay,
	Broken,
	Qty,
}

public enum eCarBumper
{
	bumper_front = 0,
	bumper_rear,
	bumper_qrt,
}

public enum eCarBumperNode
{
	bumpernode_fl = 0,
	bumpernode_fr,
	bumpernode_rl,
	bumpernode_rr,
	bumpernode_qty,
}

public enum eCarDamageSound
{
	Barrier = 0,
	Car,
	Cone,
	HayStack,
	ScrapeBarrier,
	qty,
}

public enum eCarDriver
{
	player = 0,
	ai,
	remote,
	qty,
}

public enum eCarSound
{
	OnIdle = 0,
	OnVeryLow,
	OnLow,
	OnMid,
	OnHigh,
	OffIdle,
	OffIdleOffIdle,
	OffVeryLow,
	OffLow,
	OffMid,
	OffHigh,
	OffLimiter,
	OnLimiter,
	TurboDumpLow,
	TurboDumpMed,
	TurboDumpHigh,
	Rumble1,
	Rumble2,
	Rumble3,
	Rumble4,
	ExhaustResonation,
	/// <summary>
	/// qty is 21, because members are numbered by position, so inserting a sound shifts every later
	/// value.
	/// </summary>
	qty,
}

public enum eCarSoundType
{
	None = -1,
	FourCylTurbo = 0,
	V8Muscle,
	V6TwinTurbo,
	EuroSport,
	V12Supercar,
	qty,
}

public enum eCarStage
{
	stage_current = -1,
	stage_default = 0,
	stage_1,
	stage_2,
	stage_3,
	stage_qty,
}

public enum eCarType
{
	/// <summary>
	/// car_current is -1, so the actual types run from 0 to 12 and car_qty is 13.
	/// </summary>
	car_current = -1,
	car_mizuchi_srz = 0,
	car_rohr_turbo,
	car_wada_r2,
	car_hydra_gsr,
	car_vampire_svx,
	car_stinger_gts,
	car_tomahawk_69,
	car_vulture,
	car_tomahawk_600gt,
	car_intenza_gs,
	car_tensio_gtx,
	car_elixa_m12,
	car_radia_helix,
	car_qty,
}

public enum eCarVolumeType
{
	MotorOn = 0,
	MotorOff,
	Rumble,
	Exhaust,
	Turbo,
	qty,
}

public enum eCarWheel
{
	wheel_fl = 0,
	wheel_fr,
	wheel_rl,
	wheel_rr,
	wheel_qty,
}

public enum eCostumePart
{
	BodyKit = 0,
	Wheel,
	WindowTint,
	SpoilerKit,
}
