namespace Uno.Graphics
{



}
