/*
 * Base class for environment parts that need the game time, with a way to pin them to a fixed part
 * of day. FixPartOfDay stores an optional override. While it is set, Time returns a preset
 * TimeDate for that part of day instead of the time controller's clock. Passing null returns the
 * part to the clock.
 */
using System;
using Planet.Enums;
using Planet.Service.Tools;
using Planet.Tools;
using protocol;
using Zenjector;
using Zenjector.Interface;

namespace Planet.Controller.Environment
{
    public abstract class EnvironmentComponent : TestableComponent, IEnvironmentComponent
    {
        protected readonly IToolsService ToolsService;

        /// <summary>
        /// Null means Time follows the time controller's clock.
        /// </summary>
        private pPartOfDay? _partOfDay;

        protected EnvironmentComponent(TestableGameObject obj, IToolsService toolsService) : base(obj)
        {
            ToolsService = toolsService;
        }

        public void FixPartOfDay(pPartOfDay? partOfDay)
        {
            _partOfDay = partOfDay;
        }

        protected TimeDate Time
        {
            get
            {
                if (!_partOfDay.HasValue)
                    return ToolsService.TimeController.Now;

                return GetTimeByPartOfDay(_partOfDay.Value);
            }
        }

        private TimeDate GetTimeByPartOfDay(pPartOfDay partOfDay)
        {
            switch (partOfDay)
            {
                case pPartOfDay.DAY:
                    return new TimeDate(0);
                case pPartOfDay.MORNING:
                    return new TimeDate(12900);
                case pPartOfDay.EVENING:
                    return new TimeDate(15600);
                case pPartOfDay.NIGHT:
                    return new TimeDate(23100);
                // Any other value gets the same time as DAY.
                default:
                    return new TimeDate(0);
            }
        }
    }
}
