// Stand-in for the namespaces that files import and use nothing from (not served on NuGet:
// outside libraries and old project folders): each is declared empty so that the `using` resolves.
namespace DG.Tweening { }
namespace MadLevelManager { }
namespace Mad2D { }
namespace Mad.Commons { }
namespace KBEngine { }
namespace PlayFab { }
namespace DragonBone { }
namespace AmplifyMotion { }
namespace SimpleJson { }
namespace Apex.WorldGeometry { }
namespace Apex.Pathing.Serialization { }
namespace ZentatecFramework { }
namespace SimpleInfoManagerLitJson { }
namespace MAD.REPLAY { }
namespace MAD.EventDelegator { }
namespace MAD.IAPSystem { }
namespace ApexGame { }
namespace ApexLiveFootball { }
namespace TelreviaChatSocket { }
namespace Lanrovan.Resource { }
namespace Lanrovan.Caching { }
namespace Assets.Scripts.Common.WebRequest { }
namespace ArmyChickenUI_v3_1.Scripts_AC { }
namespace Qualara.GamePlay.Escape { }
