namespace Talretec.View.Drawing
{
}
