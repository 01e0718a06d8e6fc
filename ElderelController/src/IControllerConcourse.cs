namespace Elderel.Controller
{
    /// <summary>
    /// 控件集合：分配层次索引和编号，增加、查找、通知改变和移除集合项，并向监听器发出事件。
    /// 每次 AvailabilityZIndex / AvailabilityID 之后必须调用对应的 Effective* 或 Ineffective*
    /// </summary>
    public interface IControllerConcourse
    {
        /// <summary>
        /// 获取宿主
        /// </summary>
        object Host();

        /// <summary>
        /// 获取控件集合
        /// </summary>
        IControllerConcourseItem[] Concourse();

        /// <summary>
        /// 初始化集合
        /// </summary>
        void InitialConcourse(object host, ISelectConcourseItem select);

        /// <summary>
        /// 保存数据
        /// </summary>
        object SaveConcourse();

        /// <summary>
        /// 获取可用Z索引
        /// </summary>
        int AvailabilityZIndex();

        /// <summary>
        /// 确认Z索引
        /// </summary>
        void EffectiveZIndex();

        /// <summary>
        /// 放弃Z索引
        /// </summary>
        void IneffectiveZIndex();

        /// <summary>
        /// 层次索引同步器（对象加入/移除）
        /// </summary>
        void ZIndexSynchronizer(IControllerConcourseItem item);

        /// <summary>
        /// 层次索引同步器
        /// </summary>
        void ZIndexSynchronizer();

        /// <summary>
        /// 层次索引上限标识
        /// </summary>
        int ZIndexUpperLimitMarker();

        /// <summary>
        /// 层次索引下限标识
        /// </summary>
        int ZIndexLowerLimitMarker();

        /// <summary>
        /// 获取可用编号
        /// </summary>
        string AvailabilityID(IControllerIDRule rule);

        /// <summary>
        /// 确认编号
        /// </summary>
        void EffectiveID();

        /// <summary>
        /// 放弃编号
        /// </summary>
        void IneffectiveID();

        /// <summary>
        /// 增加集合项
        /// </summary>
        void AddItem(IControllerConcourseItem item);

        /// <summary>
        /// 根据Key获取集合项
        /// </summary>
        IControllerConcourseItem GetItem(object key);

        /// <summary>
        /// 根据谓词获取集合项
        /// </summary>
        IControllerConcourseItem GetItem(IConcourseItemPredicate predicate);

        /// <summary>
        /// 根据谓词获取集合项数组
        /// </summary>
        IControllerConcourseItem[] GetItems(IConcourseItemPredicate predicate);

        /// <summary>
        /// 集合项遍历
        /// </summary>
        void ItemsErgodic(IConcourseItemErgodic ergodic);

        /// <summary>
        /// 根据Key移除集合项
        /// </summary>
        void RemoveItem(object item);

        /// <summary>
        /// 移除集合项
        /// </summary>
        void RemoveItem(IControllerConcourseItem item);

        /// <summary>
        /// 增加增加事件监听器
        /// </summary>
        void AddItemAddEvent(IAddConcourse eventor);

        /// <summary>
        /// 移除增加事件监听器
        /// </summary>
        void RemoveItemAddEvent(IAddConcourse eventor);

        /// <summary>
        /// 增加删除事件监听器
        /// </summary>
        void AddItemRemoveEvent(IRemoveConcourse eventor);

        /// <summary>
        /// 移除删除事件监听器
        /// </summary>
        void RemoveItemRemoveEvent(IRemoveConcourse eventor);

        /// <summary>
        /// 根据Key通知集合项属性发生改变
        /// </summary>
        void NotifiedItemChanged(object key, object arg);

        /// <summary>
        /// 通知集合项属性发生改变
        /// </summary>
        void NotifiedItemChanged(IControllerConcourseItem item, object arg);

        /// <summary>
        /// 增加集合项属性改变事件监听器
        /// </summary>
        void AddItemChangedEvent(IConcourseItemChanged eventor);

        /// <summary>
        /// 移除集合项属性改变事件监听器
        /// </summary>
        void RemoveItemChangedEvent(IConcourseItemChanged eventor);

        /// <summary>
        /// 通知集合发生改变
        /// </summary>
        void NotifiedConcourseChanged(object arg);

        /// <summary>
        /// 增加集合改变事件监听器
        /// </summary>
        void AddConcourseChangedEvent(IConcourseChanged eventor);

        /// <summary>
        /// 移除集合改变事件监听器
        /// </summary>
        void RemoveConcourseChangedEvent(IConcourseChanged eventor);
    }
}
