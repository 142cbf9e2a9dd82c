/// <summary>
/// フェードの覆い具合(0:見える 1:覆われる)を持つもの
/// </summary>
public interface IFade
{
	float Range { get; set; }
}
