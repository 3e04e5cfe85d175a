// Stand-in for the small Unity engine enums ForceMode, SendMessageOptions, RuntimePlatform and WrapMode.
namespace UnityEngine {
	public enum ForceMode {
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public enum SendMessageOptions {
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public enum RuntimePlatform {
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum WrapMode {
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}
}
