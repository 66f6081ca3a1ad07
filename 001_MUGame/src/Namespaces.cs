// Namespaces that files of this part name in a `using` line while no type of theirs is used; declared so the lines resolve.
namespace MUCore.UI { }
namespace StoryLogic { }
namespace xc { }
namespace LightFace { }
namespace UtilityTools { }
namespace Module.Log { }
namespace MUGame.Functions { }
namespace EngineModule { }
namespace CFG { }
namespace Battle { }
namespace MUModule.Utils { }
