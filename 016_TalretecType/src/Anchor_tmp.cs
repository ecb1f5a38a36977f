namespace Talretec.Type { public static class Debug { public static void X() {} } }
