using Xunit;
public class SmokeTmp { [Fact] public void T() { Talretec.Type.Debug.X(); Assert.True(true); } }
