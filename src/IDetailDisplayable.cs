using UnityEngine;
/*
 * 实现该接口，使其能够自动生成描述
 */
public interface IDetailDisplayable
{
    ///<summary>
    ///返回一个描述
    /// </summary>
    string Detail();
}
