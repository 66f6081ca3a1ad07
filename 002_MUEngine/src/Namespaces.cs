// Namespaces that files of this part name in a `using` line while no type of theirs is used; declared so the lines resolve.
namespace MUCore { }
namespace EngineScript { }
namespace MUEngineUI { }
namespace Fm.Common { }
namespace EngineInternalClass { }
namespace MUEngine.Main { }
namespace MUEngine.Interface { }
namespace MUEngine.Engine { }
namespace MUEngine.Critters { }
namespace MUEngine.AbandonableObject { }
namespace MUCommon { }
namespace EngineInternalEnum { }
namespace EngineInternalDefine { }
namespace x3used { }
