using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.BPI;

namespace Tests.P043
{
    // A presentation module as BPIFactory finds it in a DLL: a BPIBase2 with a static Alloc. It asks
    // for the views of added entities through the request and priority handlers it is given.
    public class Presentation : BPIBase2
    {
        private RequestHandler request;
        private PriorityHandler priority;

        public static Presentation Alloc() => new Presentation();

        public MessageBox LastMessageBox { get; private set; }

        public override void SetRequestHandler(RequestHandler handler) => request = handler;
        public override void SetPriorityHandler(PriorityHandler handler) => priority = handler;
        public override void ShowMessageBox(MessageBox msgBox) => LastMessageBox = msgBox;

        public override void AddItem(Entity parent, Entity entity, object childList, bool force = false)
        {
            request?.Invoke(priority?.Invoke(entity) == 0 ? RequestType.CreateUrgent : RequestType.Create, entity.ID, parent);
        }

        public override void RegisterEvent(OnBPIListener listener) { }
        public override void UnregisterEvent(OnBPIListener listener) { }
        public override void UpdateItem(Entity entity, Entity replace = null) { }
        public override void UpdateChild(Entity entity, object childList) { }
        public override bool SetFocus(object curr) => false;
        public override void Create() { }
        public override void Destroy() { }
        public override void Start() { }
        public override void Stop() { }
        public override void Pause() { }
        public override void SetWindowVisible(bool visible, bool keepVisible) { }
        public override void RegisterApp(BPIMain app) { }
        public override void RunApplication(string[] args) { }
        public override void Show(VisibleType type) { }
        public override void Hide(VisibleType type) { }
    }

    // The optional extension that BPIFactory looks for in the same DLL.
    public class PresentationExtension : BPIBaseExtension
    {
        public static PresentationExtension Alloc() => new PresentationExtension();
    }
}
