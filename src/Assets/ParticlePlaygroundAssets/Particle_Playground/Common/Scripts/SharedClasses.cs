/*
 * Enum types and one per-particle callback delegate shared across the ParticlePlayground
 * namespace; none of it holds logic. Each member's integer value comes from its declaration order,
 * starting at 0. Unity stores serialized enum fields as those integers, so inserting or reordering
 * members changes what saved settings mean.
 */
using UnityEngine;

namespace ParticlePlayground {
	// Particle details
	public enum ThreadMethod {
		NoThreads,
		OnePerSystem,
		OneForAll,
		Automatic
	}
	// To be used inside specific components
	public enum ThreadMethodComponent {
		/// <summary>
		/// InsideParticleCalculation takes 0 where ThreadMethod has NoThreads, while OnePerSystem
		/// and OneForAll sit at 1 and 2 in both enums.
		/// </summary>
		InsideParticleCalculation,
		OnePerSystem,
		OneForAll
	}
	/// <summary>
	/// Inherit is 0 here, which shifts the rest by one: NoThreads is 0 in ThreadMethod but 1 here,
	/// so mapping between the two needs more than a cast.
	/// </summary>
	public enum ThreadMethodLocal {
		Inherit,
		NoThreads,
		OnePerSystem,
		OneForAll
	}



	// Enums about sources
	public enum SOURCEC {State, Transform, WorldObject, SkinnedWorldObject, Script, Paint, Projection, Spline};
	public enum SKINNEDSIMPLIFICATION {None, Face, Edge, Vertex};

	// Enums about Collision
	public enum COLLISIONTYPEC {Physics3D, Physics2D}

	// Enums about manipulators
	public enum MANIPULATORTYPEC {None, Attractor, AttractorGravitational, Repellent, Property, Combined, Vortex}
	public enum MANIPULATORSHAPEC {Sphere, Box}
	public enum TRANSITIONTYPEC {Linear, EaseIn, EaseOut}
	public enum MANIPULATORPROPERTYTRANSITIONC {None, Lerp, Linear}
	/// <summary>
	/// Holds 18 members; adding new ones at the end keeps the stored values of the existing ones.
	/// </summary>
	public enum MANIPULATORPROPERTYTYPEC {None, Color, Velocity, AdditiveVelocity, Size, Target, Death, Attractor, Gravitational, Repellent, LifetimeColor, Vortex, MeshTarget, SkinnedMeshTarget, Turbulence, StateTarget, SplineTarget, Math}
	public enum TURBULENCETYPE {None, Simplex, Perlin}

	// Enums for events
	public enum EVENTTYPEC {Birth, Death, Collision, Time}
	public enum EVENTBROADCASTC {Target, EventListeners, Both}
	/// <summary>
	/// Same shift against TRANSITIONTYPEC: Linear is 0 there but 1 here, because Inherit comes
	/// first.
	/// </summary>
	public enum INDIVIDUALTRANSITIONTYPEC {Inherit, Linear, EaseIn, EaseOut}
	public enum EVENTINHERITANCEC {User, Particle, Source}

	public enum ONDONE {Inactivate, Destroy}
	public enum VELOCITYBENDINGTYPEC {SourcePosition, ParticleDeltaPosition}
	public enum OVERFLOWMODEC {SourceTransform, World, SourcePoint}
	public enum TrackingMethod {ManipulatorId, ParticleId}
	public enum SPLINETARGETMETHOD {SplineTime, ParticleTime}

	// Color sources
	public enum COLORSOURCEC {Source, LifetimeColor, LifetimeColors}
	public enum COLORMETHOD {Lifetime, ParticleArray}
	public enum LERPTYPEC {PositionColor, Position, Color}

	// Paint sources
	public enum PLAYGROUNDORIGINC {TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight}
	public enum PIXELMODEC {Bilinear, Pixel32}
	public enum BRUSHDETAILC {Perfect, High, Medium, Low}

	// Math manipulator
	public enum MATHMANIPULATORTYPE {Sin, Cos, Lerp, Add, Subtract}
	public enum MATHMANIPULATORPROPERTY {Size, Rotation, Velocity, Position}
	public enum MATHMANIPULATORCLAMP {None, ClampInValue, ClampOutValue}

	// Sources
	public enum MINMAXVECTOR3METHOD {Rectangular, RectangularLinear, Spherical, SphericalLinear}
	public enum VALUEMETHOD {Constant, RandomBetweenTwoValues}

	// Sorting
	public enum SORTINGC {Scrambled, ScrambledLinear, Burst, Linear, Reversed, NearestNeighbor, NearestNeighborReversed, Custom}
	public enum TARGETSORTINGC {Scrambled, Linear, Reversed}
	public enum MASKSORTINGC {Linear, Reversed, Scrambled}
	public enum NEARESTNEIGHBORORIGINMETHOD {SourcePoint, Vector3, Transform}

	// Anything Else
	public delegate void OnPlaygroundParticle(PlaygroundEventParticle particle);
}
