using UnityEngine;


/// <summary>
/// I kill particles.
/// </summary>
public interface IKillParticles
{
	/// <summary>
	/// Registers a callback that kills particles.
	/// </summary>
	void KillParticlesRegister (KillParticlesDelegate func);
	void KillParticlesUnregister (KillParticlesDelegate func);
}
