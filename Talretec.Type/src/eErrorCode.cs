namespace Talretec.Type {
    /// <summary>
    /// エラーコード
    /// </summary>
    /// <remarks>
    /// <see cref="Debug.AssertThrow(bool, eErrorCode)"/>に渡します。
    /// <see cref="Ignorable"/>以外は、条件を満たさない場合に例外が送出されます。
    /// </remarks>
    public enum eErrorCode {
        /// <summary>エラーなし</summary>
        None,
        /// <summary>不明なエラー</summary>
        Unknown,
        /// <summary>内部エラー</summary>
        Internal,
        /// <summary>無視可能なエラー（例外を送出しない）</summary>
        Ignorable,
        /// <summary>想定されたエラー</summary>
        ExpectedError,
        /// <summary>事前条件違反</summary>
        Precondition,
        /// <summary>不正な状態</summary>
        WrongState,
        /// <summary>未対応</summary>
        NoSupport,
        /// <summary>ビューモデルのエラー</summary>
        ViewModel,
        /// <summary>引数がnull</summary>
        ARGUMENT_NULL,
        /// <summary>引数がnull</summary>
        ArgumentNull,
        /// <summary>引数がnull</summary>
        NullArgument,
        /// <summary>引数がnull</summary>
        NullParam,
        /// <summary>null参照</summary>
        NullPointer,
        /// <summary>null参照</summary>
        NULL_POINT,
        /// <summary>null参照</summary>
        NULLRefer,
        /// <summary>null参照</summary>
        NullReference,
        /// <summary>null参照</summary>
        NullReferenceException,
        /// <summary>インスタンスがnull</summary>
        InstanceIsNull,
        /// <summary>nullであってはならない</summary>
        MustNotBeNull,
        /// <summary>空であってはならない</summary>
        MustNotBeEmpty,
        /// <summary>リレーションのフォルダ名がnull</summary>
        RelationFolderNameMustNotBeNull,
        /// <summary>不正な引数</summary>
        InvalidArg,
        /// <summary>不正な引数</summary>
        InvalidArgument,
        /// <summary>不正な引数の型</summary>
        InvalidArgumentType,
        /// <summary>不正な引数</summary>
        InvalidParam,
        /// <summary>不正な参照</summary>
        InvalidPointer,
        /// <summary>不正なプロパティ</summary>
        InvalidProperty,
        /// <summary>不正な値</summary>
        InvalidValue,
        /// <summary>不正なモデルの値</summary>
        InvalidModelValue,
        /// <summary>不正なコード</summary>
        InvalidCode,
        /// <summary>不正な操作</summary>
        InvalidOperation,
        /// <summary>不正なパス</summary>
        InvalidPath,
        /// <summary>誤った引数</summary>
        WrongArgument,
        /// <summary>引数がない</summary>
        NOT_ARGUMENT,
        /// <summary>引数が見つからない</summary>
        ArgumentNotFound,
        /// <summary>引数が範囲外</summary>
        ArgumentOutOfRange,
        /// <summary>引数が範囲を超える</summary>
        ArgumentExceedRange,
        /// <summary>範囲外</summary>
        OutOfRange,
        /// <summary>インデックスが範囲外</summary>
        OutOfIndex,
        /// <summary>インデックスが範囲外</summary>
        IndexOutOfRange,
        /// <summary>異常な値</summary>
        IsAbnormalValue,
        /// <summary>既に存在する</summary>
        Exist,
        /// <summary>存在しない</summary>
        NoExist,
        /// <summary>ファイルが見つからない</summary>
        FileNotFound,
        /// <summary>ファイルが重複している</summary>
        FileDuplication,
        /// <summary>不明な形式</summary>
        UnknownFormat,
        /// <summary>キャストの失敗</summary>
        FailCast,
        /// <summary>メモリ不足</summary>
        OutOfMemory,
        /// <summary>メモリ不足</summary>
        OUT_OF_MEMORY,
        /// <summary>スタックの不正</summary>
        stack_pointer,
        /// <summary>ゼロ除算</summary>
        zero_division,
    }
}
