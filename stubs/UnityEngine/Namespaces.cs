// Namespaces the scripts name in `using` only; nothing from them is used.
namespace DG.Tweening { }
namespace JJYGameLib { }
namespace XHTool { }
namespace HUIPlayer.FrameWork { }
