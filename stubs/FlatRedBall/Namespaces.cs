// Stand-in for the FlatRedBall engine (not rebuilt): the engine namespaces that the game imports
// and takes no type from. A namespace is kept in the assembly only by a type inside it.
namespace FlatRedBall.AI.Pathfinding { internal static class Namespace { } }
namespace FlatRedBall.Audio { internal static class Namespace { } }
namespace FlatRedBall.Content.AI.SteeringBehaviors { internal static class Namespace { } }
namespace FlatRedBall.Content.Model { internal static class Namespace { } }
namespace FlatRedBall.Content.Particle { internal static class Namespace { } }
namespace FlatRedBall.Content.ParticleSystems { internal static class Namespace { } }
namespace FlatRedBall.Content.Scene { internal static class Namespace { } }
namespace FlatRedBall.Debugging { internal static class Namespace { } }
namespace FlatRedBall.Graphics.Model { internal static class Namespace { } }
namespace FlatRedBall.Graphics.Particle { internal static class Namespace { } }
namespace FlatRedBall.Graphics.PostProcessing { internal static class Namespace { } }
namespace FlatRedBall.Graphics.Texture { internal static class Namespace { } }
namespace FlatRedBall.IO { internal static class Namespace { } }
namespace FlatRedBall.Input.InputDevices { internal static class Namespace { } }
namespace FlatRedBall.Instructions.Reflection { internal static class Namespace { } }
namespace FlatRedBall.Localization { internal static class Namespace { } }
namespace FlatRedBall.Math.Collision { internal static class Namespace { } }
namespace FlatRedBall.Math.Paths { internal static class Namespace { } }
namespace FlatRedBall.Math.Splines { internal static class Namespace { } }
namespace FlatRedBall.Math.Statistics { internal static class Namespace { } }
namespace FlatRedBall.Performance { internal static class Namespace { } }
namespace FlatRedBall.Performance.Measurement { internal static class Namespace { } }
namespace FlatRedBall.Sound { internal static class Namespace { } }
namespace FlatRedBall.Utilities { internal static class Namespace { } }

namespace FlatRedBall.Screens
{
    /// <summary>Named by an alias in the game only; the game's screens run on mm.Screens.</summary>
    public static class ScreenManager { }
}
