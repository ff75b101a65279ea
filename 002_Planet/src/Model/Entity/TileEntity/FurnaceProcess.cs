/*
 * Holds the timing of a furnace process, set only through Initialize.
 */
namespace Planet.Model.Entity.TileEntity
{
    public class FurnaceProcess
    {
        public long EndProcessTime
        {
            get;
            private set;
        }

        public long FullProcessTime
        {
            get;
            private set;
        }

        public bool IsActive
        {
            get;
            private set;
        }

        public long StartProcessTime
        {
            get;
            private set;
        }

        public void Initialize(bool isActive, long startProcessTime, long endProcessTime)
        {
            IsActive = isActive;
            StartProcessTime = startProcessTime;
            EndProcessTime = endProcessTime;
            // The full duration is derived once from the two times, so start 1000 and end 4000
            // give 3000, and later reads do not recompute it.
            FullProcessTime = EndProcessTime - StartProcessTime;
        }
    }
}
