/*
 * Lists the effect kinds and two keyed sets of effects, each holding at most one Effect per
 * eEffectType. ImageEffects admits only the seven kinds from alphaModFix through fillOverlay,
 * while Effects admits any kind. Both sets ignore null values and replace an existing entry of the
 * same kind.
 */
using Talretec.Type;

namespace Talretec.Model.Drawing
{
	public enum eEffectType
	{
		alphaModFix,
		biLevel,
		clrChange,
		duotone,
		grayscl,
		lum,
		fillOverlay,
		innerShdw,
		outerShdw,
		reflection,
		glow,
		softEdge,
		alphaBiLevel,
		alphaCeiling,
		alphaFloor,
		alphaInv,
		alphaMod,
		alphaRepl,
		blur,
		clrRepl,
		hsl,
		tint,
		prstShdw,
	}

	public interface Effect
	{
		eEffectType Type { get; }
	}

	public sealed class ImageEffects
	{
		private Map<eEffectType, Effect> collection = Map<eEffectType, Effect>.Create();
		public Map<eEffectType, Effect> Collection
		{
			get { return this.collection; }
		}

		public Effect this[eEffectType key]
		{
			get
			{
				// A kind that is not present reads as null instead of throwing.
				if ( Collection.ContainsKey( key ) == false )
				{
					return null;
				}
				else
				{
					return Collection[key];
				}
			}
			set
			{
				// Assigning null is ignored, so the indexer can never remove an entry.
				if ( value == null ) return;

				// Any other kind, such as reflection or glow, fails with WrongState.
				Debug.AssertThrow( value.Type == eEffectType.alphaModFix ||
					value.Type == eEffectType.biLevel ||
					value.Type == eEffectType.clrChange ||
					value.Type == eEffectType.duotone ||
					value.Type == eEffectType.grayscl ||
					value.Type == eEffectType.lum ||
					value.Type == eEffectType.fillOverlay,
					eErrorCode.WrongState );

				Collection[value.Type] = value;
			}
		}

		private ImageEffects() { }

		public static ImageEffects Create( params Effect[] effects )
		{
			var imageEffects = new ImageEffects();

			// Null entries are skipped, and a later effect of the same kind overwrites an earlier
			// one.
			foreach ( Effect effect in effects )
			{
				if ( effect != null )
				{
					imageEffects[effect.Type] = effect;
				}
			}

			return imageEffects;
		}
	}

	public sealed class Effects
	{
		private Map<eEffectType, Effect> collection = Map<eEffectType, Effect>.Create();
		public Map<eEffectType, Effect> Collection
		{
			get { return this.collection; }
		}

		public Effect this[eEffectType key]
		{
			get
			{
				if ( Collection.ContainsKey( key ) == false )
				{
					return null;
				}
				else
				{
					return Collection[key];
				}
			}
			set
			{
				if ( value == null ) return;

				// The entry is stored under value.Type and the index key is ignored, so
				// effects[eEffectType.blur] = glow files the effect under glow.
				Collection[value.Type] = value;
			}
		}

		private Effects() { }

		public static Effects Create( params Effect[] effects )
		{
			var colorEffects = new Effects();

			foreach ( Effect effect in effects )
			{
				if ( effect != null )
				{
					colorEffects[effect.Type] = effect;
				}
			}

			return colorEffects;
		}
	}
}
