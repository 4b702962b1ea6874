/// <summary>
/// Kill particles dt
/// </summary>
public delegate void KillParticlesDelegate ();
