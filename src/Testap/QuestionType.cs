namespace Testap
{
    /// <summary>
    /// None is zero, so an unset question type defaults to None.
    /// </summary>
    public enum QuestionType
    {
        None,
        TF, // 判断题
        Single, // 单选题
        Multiple, // 多选题
        FB, // 填空题
        MI, // 匹配题
        SR, // 简答题
        SA // 综合题
    }
}
