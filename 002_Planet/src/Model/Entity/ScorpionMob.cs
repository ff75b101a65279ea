using Planet.CodeElements;
using Planet.Enums;
using Planet.Model.Map;

namespace Planet.Model.Entity
{
    /// <summary>
    /// A spider-bodied hostile mob, as the server's scorpion is a spider.
    /// </summary>
    [DbSerializable]
    public class ScorpionMob : SpiderMob, IScorpionMob
    {
        public override string Name { get { return LangResources.Mobs.Scorpion; } }
        public override MobType Type { get { return MobType.Scorpion; } }

        public ScorpionMob(IMap map) : base(map)
        {
        }
    }
}
