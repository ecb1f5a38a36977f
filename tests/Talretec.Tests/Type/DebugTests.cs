/*
 * A failed Debug.AssertThrow throws an AssertException carrying the given code, except for
 * eErrorCode.Ignorable, and a passing check throws nothing.
 */
namespace Talretec.Tests.TypeUtil {
    using System;
    using Talretec.Type;
    using Xunit;

    /// <summary>
    /// Debug.AssertThrowの規則
    /// </summary>
    public class DebugTests {
        [Theory]
        [InlineData(eErrorCode.ArgumentNull, true)]
        [InlineData(eErrorCode.Ignorable, false)]
        public void FailedAssertThrowsUnlessIgnorable(eErrorCode code, bool throws) {
            // Record.Exception returns the thrown exception or null, so both outcomes are checked
            // without a try block.
            Exception e = Record.Exception(() => Debug.AssertThrow(false, code));
            Assert.Equal(throws, e is AssertException && ((AssertException)e).ErrorCode == code);
            Assert.Null(Record.Exception(() => Debug.AssertThrow(true, code)));
        }
    }
}
