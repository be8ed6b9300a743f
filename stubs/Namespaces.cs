// Stand-in for DOTween, More Effective Coroutines, Nice Vibrations and GUtility: src/ imports these namespaces but uses nothing in them.
namespace DG.Tweening { }
namespace MEC { }
namespace MoreMountains.NiceVibrations { }
namespace GUtility { }
