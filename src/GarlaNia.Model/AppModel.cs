using System;
using GarlaNia.Model.Managers;

namespace GarlaNia.Model
{
    /// <summary>
    /// Точка доступа плагина к модели; заполняется хостом при загрузке
    /// </summary>
    public static class AppModel
    {
        public static IBroadcastModelManager BroadcastModelManager { get; set; }

        public static Func<IBroadcastModelManager> BroadcastModelManagerBuilder { get; set; }
    }
}
