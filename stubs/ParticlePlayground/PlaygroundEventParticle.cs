// Stand-in for Particle Playground's event particle (outside code, not this project's): only its name is used,
// by the OnPlaygroundParticle delegate.
namespace ParticlePlayground
{
    public class PlaygroundEventParticle { }
}
