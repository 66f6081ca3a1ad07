using System.Collections.Generic;
using MUEngine.Implement;
using Xunit;

namespace Tests.Engine
{
    public class ComponentModelTests
    {
        private class Probe : MUBaseComponent
        {
            public List<string> Log = new List<string>();
            public override void Start() { Log.Add("start:" + (Owner != null)); }
            public override void Update() { Log.Add("update"); }
            public override void LateUpdate() { Log.Add("late"); }
            public override void OnDestroy() { Log.Add("destroy"); }
        }

        [Fact]
        public void ComponentsStartOnAddSkipTicksWhenDisabledAndLeaveWhenLifeOver()
        {
            ComponentObject owner = new ComponentObject();
            Probe p = owner.AddComponent<Probe>();
            Probe q = owner.AddComponent<Probe>();
            Assert.NotEqual(p.GUID, q.GUID);
            Assert.Same(owner, p.Owner);
            Assert.Same(q, owner.GetComponent<Probe>(q.GUID));

            p.Enable = false;
            owner.Update();
            owner.LateUpdate();
            p.Enable = true;
            p.LifeOver = true;
            owner.Update();

            Assert.Equal(new[] { "start:True", "destroy" }, p.Log);
            Assert.Equal(new[] { "start:True", "update", "late", "update" }, q.Log);
            Assert.Single(owner.GetComponents<Probe>());
            owner.DelComponetByID(q.GUID);
            Assert.Null(owner.GetComponent<Probe>());
            Assert.Equal("destroy", q.Log[q.Log.Count - 1]);
        }
    }
}
