global using Logic.Battle.Data;

namespace PureMVC.Patterns.Mediator { }
namespace PureMVC.Interfaces { }
namespace DG.Tweening { }
namespace RH { }
namespace Logic.FSM { }
namespace Logic.Battle { }
